/*
 * A plain settings holder with a single settable Url string.
 */
namespace SocketIOLib
{
    public class IOLSetting
    {
        public string Url { get; set; }
    }
}
