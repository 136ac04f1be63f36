/*
 * Runs a select over ptprogress with a column list and a condition supplied by the caller as text,
 * and maps the rows to PtProgressRow.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModCommon
{
    /// <summary>물리치료 경과 (table ptprogress)</summary>
    public static class PtProgressData
    {
        public static IEnumerable<PtProgressRow> GetList(string fields, string where)
        {
            // No parameter object is passed, so every value must be written into where. where
            // follows "WHERE 1=1 ", so it should begin with AND or another clause.
            return MyConnection.Query<PtProgressRow>($"SELECT {fields} FROM ptprogress WHERE 1=1 {where}");
        }
    }

    public class PtProgressRow
    {
        [Column("pp_auto")] public long auto { get; set; }
        [Column("pp_ymd")] public string ymd { get; set; }
        [Column("pp_yscode")] public string yscode { get; set; }
        [Column("pp_ysmyung")] public string ysmyung { get; set; }
        [Column("pp_progress")] public string progress { get; set; }
        [Column("pp_opername")] public string opername { get; set; }
    }
}
