using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using Dapper;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>EMR 서식/스캔 이미지 (table emrf, 이미지는 gzip)</summary>
    public static class EMRF_Data
    {
        /// <summary>
        /// mrfCode, ecfAuto(0 = 전체), dup(0 = 전체 페이지)는 값이 있을 때만 조건이 됩니다.
        /// connection이 null이면 새 연결을 엽니다.
        /// </summary>
        public static IEnumerable<EMRF_Row> GetList(string mrfCode, int ecfAuto, int dup, MySqlConnection connection,
            string fields, string where)
        {
            var filter = new StringBuilder();
            if (!string.IsNullOrEmpty(mrfCode)) filter.Append(" AND emrf_mrfcode = @mrfCode");
            if (ecfAuto > 0) filter.Append(" AND emrf_ecfauto = @ecfAuto");
            if (dup > 0) filter.Append(" AND emrf_dup = @dup");

            var sql = $"SELECT {fields} FROM emrf WHERE 1=1{filter} {where}";
            var param = new { mrfCode, ecfAuto, dup };
            if (connection != null)
            {
                return connection.Query<EMRF_Row>(sql, param).ToList();
            }
            using (var newConnection = MyConnection.CreateConnection())
            {
                return newConnection.Query<EMRF_Row>(sql, param).ToList();
            }
        }
    }

    public class EMRF_Row
    {
        [Column("emrf_ecfauto")] public long ecfAuto { get; set; }
        [Column("emrf_dup")] public int dup { get; set; }
        [Column("emrf_image")] public byte[] image { get; set; }
    }
}
