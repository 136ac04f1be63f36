/*
 * Reads progressnote rows into ProgressNoteRow objects the same way NsData reads ns. The
 * difference is that includeDeleted defaults to false, so the short call hides rows whose prog_dc
 * is '1'.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModCommon
{
    /// <summary>경과기록 (table progressnote)</summary>
    public static class ProgressNoteData
    {
        /// <summary>경과기록 (includeDeleted 이면 삭제된 기록도)</summary>
        public static IEnumerable<ProgressNoteRow> GetList(string fields, string where, bool includeDeleted = false)
        {
            // With includeDeleted false, rows with a NULL prog_dc are excluded as well, since NULL
            // <> '1' is not true in SQL. where follows the base condition and is expected to begin
            // with AND or a clause like ORDER BY.
            return MyConnection.Query<ProgressNoteRow>($"SELECT {fields} FROM progressnote WHERE {(includeDeleted ? "1=1" : "prog_dc <> '1'")} {where}");
        }
    }

    public class ProgressNoteRow
    {
        [Column("prog_auto")] public long auto { get; set; }
        [Column("prog_ymd")] public string ymd { get; set; }
        [Column("prog_time")] public string time { get; set; }
        [Column("prog_yuhyung")] public string yuhyung { get; set; }
        [Column("prog_progress")] public string progress { get; set; }
        [Column("prog_username")] public string username { get; set; }
        [Column("prog_jinchal")] public string jinchal { get; set; }
    }
}
