/*
 * Holds a patient's exam orders so GetKinds can ask whether an order exists for an exact code, or
 * for any code that begins with a given prefix.
 */
using System.Collections.Generic;
using chsMain.Models;

namespace ClickSocketDaemon.Models
{
    public class ExamGumjinOrderList : List<ExamGumjinOrderModel>
    {
        public ExamGumjinOrderList(IEnumerable<ExamGumjinOrderModel> orders) : base(orders)
        {
        }

        public bool IsReceived(string yuhyung)
        {
            return Exists(o => o.Yuhyung == yuhyung);
        }

        public bool IsReceivedByStart(string yuhyung)
        {
            return Exists(o => o.Yuhyung.StartsWith(yuhyung));
        }
    }
}
