/*
 * Queries and updates exam_gumjin rows, keyed by eg_eiauto.
 */
using chsMain.Models;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class ExamGumjinRepository : RepositoryBase<ExamGumJinModel>, IExamGumjinRepository
    {

        public ExamGumjinRepository() : base("exam", "exam_gumjin")
        {
        }

        /// <summary>
        /// Sets eg_question to true only on rows for eiAuto whose eg_yuhyung is 'A0'. Rows with any
        /// other eg_yuhyung for the same eiAuto are left as they are. Returns Execute's result.
        /// </summary>
        public long UpdateQuestionnaireSuccess(int eiAuto)
        {
            string sql = $@"
UPDATE {Table} SET
  eg_question = true
WHERE eg_eiauto = @eiAuto
AND eg_yuhyung = 'A0' ";
            return Execute(sql, new { eiAuto });
        }

        /// <summary>
        /// Unlike the update, this returns rows of every eg_yuhyung for the eiAuto.
        /// </summary>
        public IEnumerable<ExamGumJinModel> Find(int eiAuto)
        {
            string sql = $@"
SELECT * FROM {Table}  
WHERE eg_eiauto = @eiAuto  ";

            return Query(sql, new { eiAuto });
        }
    }
}
