using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 목록 (table emrchartforms)</summary>
    public static class EMRChartFormsData
    {
        /// <summary>
        /// 호출하는 곳은 조건을 모두 where 에 넣고 나머지는 0/null 로 넘깁니다 (새 연결로 조회).
        /// </summary>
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
