/*
 * Reads the member table. MemberRepository lists ids and names, looks up one name, and checks a
 * login by hashing the given password and comparing the result with the stored value. MemberData
 * loads chosen columns of one member into MemberModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>사용자 (table member). mem_pw 는 비밀번호 UTF-8 의 SHA-256 hex</summary>
    public static class MemberRepository
    {
        public static List<(string Id, string Name)> GetIdAndNames()
        {
            return MyConnection.Query<(string Id, string Name)>("SELECT mem_id, mem_name FROM member ORDER BY mem_id");
        }

        public static bool VerifyLogin(string id, string password)
        {
            // An empty id or password fails before any query runs.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(password)) return false;

            var stored = MyConnection.QueryFirst<string>("SELECT mem_pw FROM member WHERE mem_id = @id", new { id });
            // A missing row or a null column gives false. The case-insensitive compare accepts
            // stored hex in either letter case.
            return stored != null && string.Equals(stored, HashPassword(password), StringComparison.OrdinalIgnoreCase);
        }

        public static string GetName(string id)
        {
            // An unknown id gives "" rather than null.
            return MyConnection.QueryFirst<string>("SELECT mem_name FROM member WHERE mem_id = @id", new { id }) ?? "";
        }

        private static string HashPassword(string password)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
                // Each of the 32 hash bytes becomes two lowercase hex digits, giving a
                // 64-character string.
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }
    }

    public class MemberModel
    {
        [Column("mem_name")] public string name { get; set; }
        [Column("mem_bu")] public string bu { get; set; }
        [Column("mem_part")] public string part { get; set; }
        [Column("mem_jinchal")] public string jinchal { get; set; }
    }

    public static class MemberData
    {
        /// <summary>사용자 정보 (없으면 null)</summary>
        public static MemberModel GetModel(string userId, string fields = "*", MySqlConnection connection = null)
        {
            // The table is qualified with the cs2002 schema, so the query reads that schema
            // whatever the connection's default database is. fields is inserted as SQL text.
            return MyConnection.QueryFirst<MemberModel>($"SELECT {fields} FROM cs2002.member WHERE mem_id = @userId",
                new { userId });
        }
    }
}
