using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Dapper;

namespace cspModCommon
{
    /// <summary>경과기록 (table progressnote)</summary>
    public static class ProgressNoteData
    {
        public static IEnumerable<ProgressNoteRow> GetList(string fields, string where, bool includeDeleted = false)
        {
            var dcFilter = includeDeleted ? "" : "AND prog_dc <> '1'";
            var sql = $"SELECT {fields} FROM progressnote WHERE 1=1 {dcFilter} {where}";
            using (var connection = MyConnection.CreateConnection())
            {
                return connection.Query<ProgressNoteRow>(sql).ToList();
            }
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
