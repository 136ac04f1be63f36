/*
 * Builds a select over emrf from column text and trailing SQL supplied by the caller, adds
 * parameterized filters for mrfCode and ecfAuto only when they are set, and maps the rows to
 * EMRF_Row.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 이미지 (table emrf, 이미지는 gzip)</summary>
    public static class EMRF_Data
    {
        /// <summary>서식 코드/스캔 번호의 이미지 페이지</summary>
        public static IEnumerable<EMRF_Row> GetList(string mrfCode, int ecfAuto, int dup, MySqlConnection connection,
            string fields, string where)
        {
            // WHERE 1=1 lets each optional filter start with AND. Example: mrfCode "" and ecfAuto
            // 5 add only the ecfauto filter. The where text is appended after a space, so it must
            // itself begin with AND, ORDER BY or another clause.
            var filter = string.IsNullOrEmpty(mrfCode) ? "" : " AND emrf_mrfcode = @mrfCode";
            if (ecfAuto > 0) filter += " AND emrf_ecfauto = @ecfAuto";
            return MyConnection.Query<EMRF_Row>($"SELECT {fields} FROM emrf WHERE 1=1{filter} {where}",
                new { mrfCode, ecfAuto });
        }
    }

    public class EMRF_Row
    {
        [Column("emrf_ecfauto")] public long ecfAuto { get; set; }
        [Column("emrf_dup")] public int dup { get; set; }
        [Column("emrf_image")] public byte[] image { get; set; }
    }
}
