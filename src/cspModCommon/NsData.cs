using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Dapper;

namespace cspModCommon
{
    /// <summary>간호기록 (table ns)</summary>
    public static class NsData
    {
        public static IEnumerable<NsRow> GetList(string fields, string where, bool includeDeleted)
        {
            var dcFilter = includeDeleted ? "" : "AND ns_dc <> '1'";
            var sql = $"SELECT {fields} FROM ns WHERE 1=1 {dcFilter} {where}";
            using (var connection = MyConnection.CreateConnection())
            {
                return connection.Query<NsRow>(sql).ToList();
            }
        }
    }

    public class NsRow
    {
        [Column("ns_auto")] public long auto { get; set; }
        [Column("ns_ymd")] public string ymd { get; set; }
        [Column("ns_time")] public string time { get; set; }
        [Column("ns_nurse")] public string nurse { get; set; }
        [Column("ns_neyong1")] public string neyong1 { get; set; }
        [Column("ns_neyong2")] public string neyong2 { get; set; }
    }
}
