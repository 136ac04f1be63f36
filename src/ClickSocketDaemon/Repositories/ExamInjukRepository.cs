/*
 * Loads one exam_injuk row by its ei_auto key.
 */
using chsMain.Models;

namespace ClickSocketDaemon.Repositories
{
    public class ExamInjukRepository : RepositoryBase<ExamInjukModel>
    {
        public ExamInjukRepository() : base("exam", "exam_injuk")
        {

        }

        public ExamInjukModel FindOne(int eiAuto)
        {
            string sql = $@"
SELECT * FROM {Table}
WHERE ei_auto = @eiAuto
";

            // QueryFirst keeps only the first row, so if several rows shared ei_auto, the rest
            // would be dropped.
            return QueryFirst(sql, new { eiAuto });
        }

    }
}
