/*
 * Groups one instance each of It, Ich, Bsh and Wj into a single joined result.
 */
using cspModels.Cs2002;

namespace ClickSocketDaemon.Models
{
    public class JoinedIbwon
    {
        public It It { get; set; }
        public Ich Ich { get; set; }
        public Bsh Bsh { get; set; }
        public Wj Wj { get; set; }
    }
}
