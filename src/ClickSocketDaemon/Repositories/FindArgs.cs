/*
 * Adds a search string and a PatientSort value to the Chart and paging fields of PageCountArgs.
 */
using SocketIOLib.WebApp.Dto;
using System.Net.Http.Headers;

namespace ClickSocketDaemon.Repositories
{
    public class FindArgs : PageCountArgs
    {
        public string SearchString { get; set; }

        public PatientSort Sort { get; set; }
    }
}
