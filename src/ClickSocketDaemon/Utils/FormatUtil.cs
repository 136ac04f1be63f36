/*
 * Formats stored date and time strings for display through modCommon.sFormat masks.
 */
using cspModCommon;

namespace ClickSocketDaemon.Utils
{
    public class FormatUtil
    {
        public static string GetDateFullText(string ymd, string time)
        {
            // The time is left-padded to four characters and then cut to its first four, so "930"
            // becomes " 930" and "093015" becomes "0930" before the 00:00 mask.
            return $"{FormatDateShortText(ymd)} {modCommon.sFormat(time?.PadLeft(4).Substring(0, 4), "00:00")}";
        }

        public static string FormatDateShortText(string ymd)
        {
            return modCommon.sFormat(ymd, "0000-00-00");
        }

        public static string FormatTimeToHm(string time)
        {
            return modCommon.sFormat(time?.PadLeft(4).Substring(0, 4), "00:00");
        }
    }
}
