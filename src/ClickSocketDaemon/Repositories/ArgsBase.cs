/*
 * Argument classes layered by inheritance: PageCountArgs holds Chart and paging values, ArgsBase
 * adds Symd and Eymd, and WeibArgsBase adds Weib.
 */
namespace ClickSocketDaemon.Repositories
{
    public class WeibArgsBase : ArgsBase
    {
        public int Weib { get; set; }
    }

    public class ArgsBase : PageCountArgs
    {
        public string Symd { get; set; }

        public string Eymd { get; set; }
    }

    public class PageCountArgs
    {
        public string Chart { get; set; }

        public int PageStartIndex { get; set; }

        public int Count { get; set; }
    }
}
