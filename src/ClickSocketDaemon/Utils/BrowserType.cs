/*
 * Two browser kinds, with default values CHROME = 0 and MSEDGE = 1.
 */
namespace ClickSocketDaemon.Utils
{
    public enum BrowserType
    {
        CHROME,
        MSEDGE
    }
}
