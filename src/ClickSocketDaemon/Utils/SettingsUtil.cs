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
            var id = BaseListData.SocketDaemon.ID;
            var pw = BaseListData.SocketDaemon.PW;
            return new HsAccount
            {
                Id = id,
                Pw = pw,
            };
        }
    }
}
