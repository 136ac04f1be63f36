/*
 * Reads emrchartforms rows through a SELECT whose filters depend on which arguments are set. Rows
 * come back as EMRChartFormsRow objects mapped by their Column attributes, over a connection that
 * MyConnection.Query opens and closes for the call.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 목록 (table emrchartforms)</summary>
    public static class EMRChartFormsData
    {
        /// <summary>주어진 차트/기간/서식/종류(ecf_etc2)/번호와 where 조건의 서식/스캔 목록</summary>
        public static IEnumerable<EMRChartFormsRow> GetList(int auto, string chart, string fromYmd, string toYmd,
            string mrfCode, string kind, MySqlConnection connection, string fields, string where)
        {
            // A filter is added only when its argument is given: auto above 0, and the strings
            // when non-empty. For auto 0, chart "123", fromYmd "20240101" and the rest empty,
            // filters is " AND ecf_chart = @chart AND ecf_ymd >= @fromYmd". The date bounds
            // compare ecf_ymd as text, so they only order correctly when written in the column's
            // own format.
            var filters = (auto > 0 ? " AND ecf_auto = @auto" : "") + (string.IsNullOrEmpty(chart) ? "" : " AND ecf_chart = @chart")
                + (string.IsNullOrEmpty(fromYmd) ? "" : " AND ecf_ymd >= @fromYmd") + (string.IsNullOrEmpty(toYmd) ? "" : " AND ecf_ymd <= @toYmd")
                + (string.IsNullOrEmpty(mrfCode) ? "" : " AND ecf_mrfcode = @mrfCode") + (string.IsNullOrEmpty(kind) ? "" : " AND ecf_etc2 = @kind");
            // WHERE 1=1 lets every filter begin with AND. fields and where are inserted as raw SQL
            // text, and where comes after the filters, so it can add further AND conditions or an
            // ORDER BY.
            return MyConnection.Query<EMRChartFormsRow>($"SELECT {fields} FROM emrchartforms WHERE 1=1{filters} {where}",
                new { auto, chart, fromYmd, toYmd, mrfCode, kind });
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
