/*
 * Stores the account id and password on the shared BaseListData.SocketDaemon object and reads them
 * back. GetHsAccount builds a new HsAccount from the current values on every call.
 */
using ClickSocketDaemon.Models;
using cspModCommon;

namespace ClickSocketDaemon.Utils
{
    public class SettingsUtil
    {
        public static void SaveHsAccount(string id, string pw)
        {
            BaseListData.SocketDaemon.ID = id;
            BaseListData.SocketDaemon.PW = pw;
        }

        public static HsAccount GetHsAccount()
        {
            return new HsAccount
            {
                Id = BaseListData.SocketDaemon.ID,
                Pw = BaseListData.SocketDaemon.PW,
            };
        }
    }
}
