/*
 * Gives the modules database access and shared helpers. MyConnection opens a fresh connection from
 * the MySqlConnectionString setting for each Query, QueryFirst or Execute call and closes it
 * afterwards. modCommon.myCon instead keeps one open connection per thread and replaces it when it
 * drops. The setup, wksetup and code tables are each loaded once on first use through Lazy values
 * and kept for the life of the process, and kwamok names are cached on the first lookup. The
 * remaining members are stateless helpers for digit masking, SQL string escaping, AES expressions
 * and decryption for resident numbers, age and date parsing, and INI reading.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dapper;
using MySql.Data.MySqlClient;

namespace cspModCommon
{
    /// <summary>DB 연결 (App.config MySqlConnectionString, database cs2002)</summary>
    public static class MyConnection
    {
        /// <summary>
        /// Returns an already opened connection that the caller must dispose. Throws
        /// InvalidOperationException when the setting is missing or empty.
        /// </summary>
        public static MySqlConnection CreateConnection()
        {
            var connectionString = ConfigurationManager.AppSettings["MySqlConnectionString"];
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new InvalidOperationException("MySqlConnectionString 설정이 없습니다.");
            }

            var connection = new MySqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>새 연결 하나로 읽은 모든 행</summary>
        internal static List<T> Query<T>(string sql, object param = null)
        {
            // The using block disposes the connection after ToList has read every row, so the
            // returned list no longer depends on the connection.
            using (var connection = CreateConnection())
            {
                return connection.Query<T>(sql, param).ToList();
            }
        }

        /// <summary>새 연결 하나로 읽은 첫 행 (없으면 default)</summary>
        internal static T QueryFirst<T>(string sql, object param = null)
        {
            using (var connection = CreateConnection())
            {
                // With no row, a value-tuple T comes back with null fields; LoadSetup relies on
                // this and maps them to defaults.
                return connection.QueryFirstOrDefault<T>(sql, param);
            }
        }

        internal static void Execute(string sql, object param)
        {
            using (var connection = CreateConnection())
            {
                connection.Execute(sql, param);
            }
        }

        /// <summary>(코드, 이름) 행 → 사전: 같은 코드는 첫 행, null 은 ""</summary>
        internal static Dictionary<string, string> ToCodeNames(this IEnumerable<(string Code, string Name)> rows)
        {
            // Null codes become the key "", the first row wins for a repeated code, and a null
            // name becomes "". For example, [("A","x"), ("A","y"), (null,null)] gives {"A":"x",
            // "":""}.
            return rows.GroupBy(row => row.Code ?? "").ToDictionary(g => g.Key, g => g.First().Name ?? "");
        }
    }

    /// <summary>병원 설정 (table setup)</summary>
    public class WsRec
    {
        public string Setup137 { get; set; }
        public bool UseReading { get; set; }
    }

    /// <summary>사업장 설정 (table wksetup); kSetup11 = "Y" 이면 한방 사업장</summary>
    public struct WksRec
    {
        public string Yoyangno;
        public string SangHo;
        public string kSetup11;
    }

    /// <summary>공통 함수 모음</summary>
    public static class modCommon
    {
        /// <summary>
        /// ThreadStatic gives each thread its own field, starting as null, so threads never share
        /// one connection.
        /// </summary>
        [ThreadStatic] private static MySqlConnection _myCon;

        /// <summary>
        /// PublicationOnly lets racing threads each run the loader while the first result is kept.
        /// A loader exception is not cached, so a failed load is retried on the next access.
        /// </summary>
        private static readonly Lazy<WsRec> _wsrec = new Lazy<WsRec>(LoadSetup, LazyThreadSafetyMode.PublicationOnly);
        private static readonly Lazy<WksRec[]> _wksrec = new Lazy<WksRec[]>(LoadWkSetup, LazyThreadSafetyMode.PublicationOnly);
        private static readonly Lazy<Dictionary<string, Dictionary<string, string>>> _codes =
            new Lazy<Dictionary<string, Dictionary<string, string>>>(LoadCodes, LazyThreadSafetyMode.PublicationOnly);
        /// <summary>
        /// A plain static field, filled on the first KwamokNameSeek call and reused after that.
        /// </summary>
        private static Dictionary<string, string> _kwamoks;

        /// <summary>스레드마다 하나씩 유지되는 열린 연결 (끊어졌으면 다시 연결)</summary>
        public static MySqlConnection myCon
        {
            get
            {
                // Checks for null, then state, then Ping; short-circuiting means the Ping round
                // trip runs only on a connection that claims to be open, and it happens on every
                // access.
                if (_myCon == null || _myCon.State != ConnectionState.Open || !_myCon.Ping())
                {
                    // The old connection is disposed before it is replaced, so a dropped
                    // connection is not left open.
                    _myCon?.Dispose();
                    _myCon = MyConnection.CreateConnection();
                }
                return _myCon;
            }
        }

        public static WsRec WSREC => _wsrec.Value;

        /// <summary>사업장 번호(wk_saup)를 index로 하는 배열</summary>
        public static WksRec[] WKSREC => _wksrec.Value;

        private static WsRec LoadSetup()
        {
            // Takes the row with the lowest setup_id. With an empty table both fields are null,
            // which yields Setup137 "" and UseReading false.
            var row = MyConnection.QueryFirst<(string Setup137, string UseReading)>(
                "SELECT setup137, use_reading FROM setup ORDER BY setup_id LIMIT 1");
            return new WsRec
            {
                Setup137 = row.Setup137 ?? "",
                UseReading = row.UseReading == "Y"
            };
        }

        private static WksRec[] LoadWkSetup()
        {
            // wk_saup values that do not parse as int become -1 and are dropped, as are negative
            // numbers.
            var rows = MyConnection.Query<(string Saup, string Yoyangno, string SangHo, string KSetup11)>(
                    "SELECT wk_saup, wk_yoyangno, wk_sangho, wk_ksetup11 FROM wksetup")
                .Select(row => (Saup: int.TryParse(row.Saup, out int saup) ? saup : -1, Row: row))
                .Where(row => row.Saup >= 0)
                .ToList();
            // The length is the highest saup plus one, and at least 2. Saups 0 and 3 give length
            // 4, with slots 1 and 2 left as default structs whose fields are null. An empty table
            // gives DefaultIfEmpty 0 + 1 = 1, raised to 2.
            var result = new WksRec[Math.Max(rows.Select(row => row.Saup).DefaultIfEmpty(0).Max() + 1, 2)];
            // A repeated saup overwrites the earlier slot, so the last row read wins.
            foreach (var (saup, row) in rows)
            {
                result[saup] = new WksRec
                {
                    Yoyangno = row.Yoyangno ?? "",
                    SangHo = row.SangHo ?? "",
                    kSetup11 = row.KSetup11 ?? ""
                };
            }
            return result;
        }

        private static Dictionary<string, Dictionary<string, string>> LoadCodes()
        {
            // Builds a group → code → myung lookup. ToCodeNames keeps the first row per code
            // within each group and maps null names to "".
            return MyConnection.Query<(string Group, string Code, string Myung)>(
                    "SELECT code_group, code_code, code_myung FROM code")
                .GroupBy(row => row.Group ?? "")
                .ToDictionary(g => g.Key, g => g.Select(row => (row.Code, row.Myung)).ToCodeNames());
        }

        /// <summary>숫자 자리표시(0) mask로 형식화: ("20240101", "0000-00-00") → "2024-01-01"</summary>
        public static string sFormat(string value, string mask)
        {
            // Trims the value, and null becomes "", which is returned as is.
            var text = value?.Trim() ?? "";
            if (text == "") return text;
            // Any non-digit character returns the original, untrimmed value without masking.
            if (!text.All(char.IsDigit)) return value;

            // The digits are left-padded to the number of 0 placeholders, and any surplus leading
            // digits are emitted before the mask. ("123","0000") gives "0123". ("123456","00-00")
            // gives prefix "12" followed by "34-56", so "1234-56".
            int placeholders = mask.Count(c => c == '0');
            text = text.PadLeft(placeholders, '0');
            var result = new StringBuilder(text.Substring(0, text.Length - placeholders));
            int index = text.Length - placeholders;
            foreach (char c in mask)
            {
                result.Append(c == '0' ? text[index++] : c);
            }
            return result.ToString();
        }

        /// <summary>SQL 문자열 리터럴 안에 넣을 값 (따옴표 없이 escape)</summary>
        public static string SqlStr(string value)
        {
            // Doubles backslashes and single quotes; for example a'b\c becomes a''b\\c. The caller
            // supplies the surrounding quotes.
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "''");
        }

        public static string SqlStr(string value, int maxLength)
        {
            return SqlStr(value);
        }

        /// <summary>
        /// A null code, an unknown group or an unknown code all give "". The code table is loaded
        /// on the first call.
        /// </summary>
        public static string CodeMyungSeek(string group, string code)
        {
            if (code == null) return "";
            return _codes.Value.TryGetValue(group, out var codes) && codes.TryGetValue(code, out var myung)
                ? myung
                : "";
        }

        /// <summary>
        /// Read from AppSettings on every access rather than cached.
        /// </summary>
        private static string JuminKey => ConfigurationManager.AppSettings["JuminKey"] ?? "";

        /// <summary>주민번호 암호화 SQL 식 (HEX(AES_ENCRYPT(...)))</summary>
        public static string Encryptsql(string plain)
        {
            // Produces SQL text rather than a parameter, with both the plain value and the key
            // escaped and quoted. For example, "a'b" gives HEX(AES_ENCRYPT('a''b', '<key>')).
            return $"HEX(AES_ENCRYPT('{SqlStr(plain)}', '{SqlStr(JuminKey)}'))";
        }

        /// <summary>주민번호 복호화 SELECT 식</summary>
        public static string Decryptsql(string column, string alias)
        {
            // column and alias are inserted unescaped, so they must be identifiers chosen in code.
            // CAST AS CHAR turns the decrypted binary into text.
            return $"CAST(AES_DECRYPT(UNHEX({column}), '{SqlStr(JuminKey)}') AS CHAR) AS {alias}";
        }

        /// <summary>암호문(hex)인 주민번호 복호화 (key 가 비면 설정의 키), 암호문이 아니면 그대로</summary>
        public static string DecryptValue(string value, string key)
        {
            // Only non-empty text made of whole 16-byte blocks written as hex (a length that is a
            // multiple of 32) is treated as ciphertext. Anything else is returned unchanged.
            if (string.IsNullOrEmpty(value) || value.Length % 32 != 0 || !value.All(Uri.IsHexDigit))
            {
                return value;
            }

            // Folds the key bytes into 16 bytes by XOR at position i % 16, as MySQL's AES_ENCRYPT
            // does in its default aes-128-ecb mode. A key of 16 bytes or fewer is copied in
            // zero-filled, while a 20-byte key XORs bytes 16–19 into positions 0–3.
            var keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? JuminKey : key);
            var aesKey = new byte[16];
            for (int i = 0; i < keyBytes.Length; i++)
            {
                aesKey[i % 16] ^= keyBytes[i];
            }

            // Each pair of hex characters becomes one byte, so 32 characters give one 16-byte
            // block.
            var cipher = new byte[value.Length / 2];
            for (int i = 0; i < cipher.Length; i++)
            {
                cipher[i] = Convert.ToByte(value.Substring(i * 2, 2), 16);
            }

            try
            {
                using (var aes = Aes.Create())
                {
                    aes.Mode = CipherMode.ECB;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = aesKey;
                    using (var decryptor = aes.CreateDecryptor())
                    {
                        // TransformFinalBlock also strips the PKCS7 padding. A wrong key usually
                        // fails that padding check and lands in the catch below.
                        var plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (CryptographicException)
            {
                return value;
            }
        }

        /// <summary>database에서 sql의 첫 행 (연결의 현재 database는 되돌려 놓음)</summary>
        public static T DpQueryFirst<T>(MySqlConnection con, string sql, object param, string database)
        {
            // The previous database is remembered so the shared connection is returned as it was
            // given. The finally block switches back only when the connection is still open, and
            // any query exception still propagates after that.
            var previous = con.Database;
            con.ChangeDatabase(database);
            try
            {
                return con.QueryFirstOrDefault<T>(sql, param);
            }
            finally
            {
                if (con.State == ConnectionState.Open) con.ChangeDatabase(previous);
            }
        }

        /// <summary>과목 코드 → 과목명 (table kwamok)</summary>
        public static string KwamokNameSeek(MySqlConnection con, ref string kwamok)
        {
            // The code is trimmed and written back through ref, with null becoming "".
            kwamok = kwamok?.Trim() ?? "";
            // The first call loads the kwamok table over the given connection, and later calls
            // reuse that dictionary whatever connection they pass. The cs2002 qualifier makes the
            // read independent of the connection's current database.
            var kwamoks = _kwamoks ?? (_kwamoks =
                con.Query<(string Code, string Name)>("SELECT km_code, km_name FROM cs2002.kwamok").ToCodeNames());
            return kwamoks.TryGetValue(kwamok, out var name) ? name : "";
        }

        /// <summary>의사의 진료과목 코드</summary>
        public static string doctorKwamokSeek(string doctorCode, string ymd)
        {
            // Returns "" when no row is found or the row's kwamok is null.
            return DoctorData.FindRow(doctorCode)?.kwamok ?? "";
        }

        /// <summary>만 나이 (계산할 수 없으면 "")</summary>
        public static string AgeCalculate(string ymd, string birthDate)
        {
            // Returns "" for an unparseable date, which keeps it distinct from a real age of 0.
            if (!TryParseYmd(ymd, out _) || !TryParseYmd(birthDate, out _)) return "";
            return AgeCalculate2(ymd, birthDate).ToString();
        }

        /// <summary>만 나이 (생일 yyyyMMdd, 기준일 ymd)</summary>
        public static int AgeCalculate2(string ymd, string birthday)
        {
            if (!TryParseYmd(ymd, out var day) || !TryParseYmd(birthday, out var birth)) return 0;
            int age = day.Year - birth.Year;
            // Subtracts one when the birthday has not yet come that year. Day 20240301 with birth
            // 20000315 gives 24 - 1 = 23, and a birth date after the day is clamped to 0.
            if (day.Month < birth.Month || (day.Month == birth.Month && day.Day < birth.Day)) age--;
            return Math.Max(age, 0);
        }

        private static bool TryParseYmd(string ymd, out DateTime date)
        {
            // Keeps only the digits and takes the first eight. "2024-01-01 10:30" becomes
            // "20240101", while fewer than eight digits fail to parse.
            var digits = new string((ymd ?? "").Where(char.IsDigit).ToArray());
            return DateTime.TryParseExact(digits.Length >= 8 ? digits.Substring(0, 8) : digits, "yyyyMMdd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        public static bool GetHanbangBySaup(string saup)
        {
            // A failed parse leaves index 0. An out-of-range or negative index gives a default
            // struct with a null kSetup11, so the result is false.
            int.TryParse(saup, out int index);
            return WKSREC.ElementAtOrDefault(index).kSetup11 == "Y";
        }

        /// <summary>처방 이력 테이블: 일반 dd, 한방 hdd</summary>
        public static string HistoryTableNameSeek(string chart, bool isHanbang)
        {
            return isHanbang ? "hdd" : "dd";
        }

        /// <summary>INI 파일 값 읽기 (없으면 "")</summary>
        public static string IniFile_Read(string path, string section, string key)
        {
            if (!File.Exists(path)) return "";

            bool inSection = false;
            // Encoding.Default reads the file in the system's ANSI code page.
            foreach (var rawLine in File.ReadAllLines(path, Encoding.Default))
            {
                var line = rawLine.Trim();
                // A header switches the section on or off, so the search stops matching keys once
                // another section starts; names compare case-insensitively.
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section,
                        StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                // eq > 0 skips lines without = and lines that start with it. The first matching
                // key in the section wins.
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 &&
                    string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    var value = line.Substring(eq + 1).Trim();
                    // Strips one pair of surrounding double quotes, so Name = "abc" gives abc.
                    if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    return value;
                }
            }
            return "";
        }

        /// <summary>yyyyMMdd (또는 yyyy-MM-dd, yyyy.MM.dd) → DateTime, 날짜가 아니면 DateTime.MinValue</summary>
        public static DateTime getDate(string ymd)
        {
            // A value that is not a date yields DateTime.MinValue instead of throwing.
            return TryParseYmd(ymd, out var date) ? date : DateTime.MinValue;
        }
    }
}
