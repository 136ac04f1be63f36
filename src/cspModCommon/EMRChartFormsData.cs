using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using Dapper;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 목록 (table emrchartforms)</summary>
    public static class EMRChartFormsData
    {
        /// <summary>
        /// auto(0 = 전체), chart, fromYmd, toYmd, mrfCode, kind(ecf_etc2)는 값이 있을 때만 조건이 됩니다.
        /// connection이 null이면 새 연결을 엽니다.
        /// </summary>
        public static IEnumerable<EMRChartFormsRow> GetList(int auto, string chart, string fromYmd, string toYmd,
            string mrfCode, string kind, MySqlConnection connection, string fields, string where)
        {
            var filter = new StringBuilder();
            if (auto > 0) filter.Append(" AND ecf_auto = @auto");
            if (!string.IsNullOrEmpty(chart)) filter.Append(" AND ecf_chart = @chart");
            if (!string.IsNullOrEmpty(fromYmd)) filter.Append(" AND ecf_ymd >= @fromYmd");
            if (!string.IsNullOrEmpty(toYmd)) filter.Append(" AND ecf_ymd <= @toYmd");
            if (!string.IsNullOrEmpty(mrfCode)) filter.Append(" AND ecf_mrfcode = @mrfCode");
            if (!string.IsNullOrEmpty(kind)) filter.Append(" AND ecf_etc2 = @kind");

            var sql = $"SELECT {fields} FROM emrchartforms WHERE 1=1{filter} {where}";
            var param = new { auto, chart, fromYmd, toYmd, mrfCode, kind };
            if (connection != null)
            {
                return connection.Query<EMRChartFormsRow>(sql, param).ToList();
            }
            using (var newConnection = MyConnection.CreateConnection())
            {
                return newConnection.Query<EMRChartFormsRow>(sql, param).ToList();
            }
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
