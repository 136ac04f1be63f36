/*
 * Reads nursing-record rows from the ns table into NsRow objects. Rows marked deleted in ns_dc are
 * left out unless the caller asks for them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModCommon
{
    /// <summary>간호기록 (table ns)</summary>
    public static class NsData
    {
        /// <summary>간호기록 (includeDeleted 이면 삭제된 기록도)</summary>
        public static IEnumerable<NsRow> GetList(string fields, string where, bool includeDeleted)
        {
            // where is appended after the base condition, so it should start with AND or a clause
            // such as ORDER BY. A row whose ns_dc is NULL also fails ns_dc <> '1' under SQL
            // comparison rules, so it is left out too.
            return MyConnection.Query<NsRow>($"SELECT {fields} FROM ns WHERE {(includeDeleted ? "1=1" : "ns_dc <> '1'")} {where}");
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
