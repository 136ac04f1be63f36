using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 목록 (table emrchartforms)</summary>
    public static class EMRChartFormsData
    {
        /// <summary>where 조건의 서식/스캔 목록</summary>
        public static IEnumerable<EMRChartFormsRow> GetList(int auto, string chart, string fromYmd, string toYmd,
            string mrfCode, string kind, MySqlConnection connection, string fields, string where)
        {
            return MyConnection.Query<EMRChartFormsRow>($"SELECT {fields} FROM emrchartforms WHERE 1=1 {where}");
        }
    }

    public class EMRChartFormsRow
    {
        [Column("ecf_auto")] public long Auto { get; set; }
        [Column("ecf_ymd")] public string Ymd { get; set; }
        [Column("ecf_mrfcode")] public string mrfCode { get; set; }
        [Column("ecf_mrfname")] public string mrfName { get; set; }
    }
}
