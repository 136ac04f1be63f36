/*
 * Fetches exam_gumjinorder rows as ExamGumjinOrderModel objects through the "exam" connection.
 */
using cspModels.Cs2002;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class ExamGumjinOrderRepository : RepositoryBase<chsMain.Models.ExamGumjinOrderModel>
    {
        public ExamGumjinOrderRepository() : base("exam", "exam_gumjinorder")
        {
         
        }

        public IEnumerable<chsMain.Models.ExamGumjinOrderModel> FindByEjAuto(int ejAuto)
        {
            string sql = $@"
SELECT * FROM {Table}
WHERE go_ejauto = @ejAuto";

            return Query(sql, new { ejAuto });
        }
    }
}
