/*
 * Opens a URL by trying chrome.exe first, then msedge.exe, and finally the system's default
 * handler.
 */
using System.Diagnostics;

namespace ClickSocketDaemon.Utils
{
    public class BrowserUtil
    {
        public static void OpenUrlInPreferredBrowser(string url)
        {
            if (OpenUrlInBrowser(url, BrowserType.CHROME))
                return;
            if (OpenUrlInBrowser(url, BrowserType.MSEDGE))
                return;
            // UseShellExecute lets the shell choose the default program for the URL instead of
            // running it as an executable path.
            Process.Start(new ProcessStartInfo(url)
            {
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Returns false when starting the process throws, for example when the executable is not
        /// found. The exception is swallowed so the caller can try the next browser.
        /// </summary>
        public static bool OpenUrlInBrowser(string url, BrowserType browserType)
        {
            string name = BrowserParser.ParseToString(browserType);
            try
            {
                Process.Start($"{name}.exe", url);
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
