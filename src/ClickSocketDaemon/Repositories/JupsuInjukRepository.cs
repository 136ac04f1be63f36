/*
 * Reads today's exam_jupsu rows whose ej_dc is not '1', joins each to its exam_injuk row and any
 * exam_status row, and returns them newest ej_indate first, one JupsuInjukModel per row.
 */
using chsMain.Models;
using ClickSocketDaemon.Models;
using cspModCommon;
using Dapper;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class JupsuInjukRepository : RepositoryBase<JupsuInjukModel>, IJupsuInjukRepository
    {

        public JupsuInjukRepository() : base("exam")
        {
        }

        public IEnumerable<JupsuInjukModel> FindAll()
        {
            string sql = $@"
SELECT * FROM exam_jupsu 
INNER JOIN exam_injuk
ON ej_eiauto = ei_auto
LEFT JOIN exam_status
ON ei_auto = es_eiauto
WHERE ej_ymd = DATE_FORMAT(now(), '%Y%m%d')
AND ej_dc <> '1'
ORDER BY ej_indate DESC ";

            // splitOn cuts each row at ei_auto and then at es_auto, so SELECT * must keep the
            // jupsu, injuk, status column order. The LEFT JOIN keeps rows that have no status.
            return Query<ExamJupsuModel, ExamInjukModel, ExamStatusModel, JupsuInjukModel>(
                sql,
                (jupsu, injuk, status) => new JupsuInjukModel
                {
                    Jupsu = jupsu,
                    Injuk = injuk,
                    Status = status
                },
                splitOn: "ei_auto, es_auto"
            );
        }
    }
}
