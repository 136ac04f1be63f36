/*
 * Maps a BrowserType to an executable base name; any value other than MSEDGE falls back to chrome.
 */
namespace ClickSocketDaemon.Utils
{
    public class BrowserParser
    {
        public static string ParseToString(BrowserType browserType)
        {
            if (browserType == BrowserType.MSEDGE)
                return "msedge";
            return "chrome";
        }
    }
}
