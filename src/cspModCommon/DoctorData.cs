/*
 * Reads rows of the doctor table through MyConnection and answers lookups by doctor code. Load
 * builds the one select, adding a code filter only when a code is given. FindRow, GetSaup and the
 * nested Find all go through FindRow, while GetSaups reads every row. Find keeps its own
 * dictionary per instance, so a caller that creates one Find, looks up many codes and then
 * disposes it queries each distinct code at most once during that lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cspModCommon
{
    /// <summary>의사 조회 방식</summary>
    public enum DoctorFindType
    {
        준용,
        Cache,
        Query,
        Oper
    }

    /// <summary>의사 (table doctor) 한 행</summary>
    public class DoctorModel
    {
        public string code { get; set; }
        public string name { get; set; }
        public string myung { get; set; }
        public string kwamok { get; set; }
        public string saup { get; set; }
    }

    public static class DoctorData
    {
        private const string SelectSql = @"
SELECT doctor_code AS code, doctor_name AS name, doctor_myung AS myung, doctor_kwamok AS kwamok, doctor_saup AS saup
FROM doctor";

        private static List<DoctorModel> Load(string doctorCode)
        {
            var sql = doctorCode == null ? SelectSql : SelectSql + " WHERE doctor_code = @doctorCode";
            return MyConnection.Query<DoctorModel>(sql, new { doctorCode });
        }

        internal static DoctorModel FindRow(string doctorCode)
        {
            // Null or empty codes return null without a query, so Load is not asked for all rows
            // from here.
            if (string.IsNullOrEmpty(doctorCode)) return null;
            return Load(doctorCode).FirstOrDefault();
        }

        /// <summary>의사의 사업장 (없으면 "")</summary>
        public static string GetSaup(string doctorCode, string ymd)
        {
            // An unknown code, an empty code and a null saup all give "".
            return FindRow(doctorCode)?.saup ?? "";
        }

        /// <summary>의사들의 사업장 목록</summary>
        public static IEnumerable<string> GetSaups(string ymd)
        {
            // Example: saup values null, "B", "A", "B", "" become "", "B", "A", "B", "", then "B",
            // "A", "B", then "B", "A", and finally "A", "B". ToList runs the query during this
            // call rather than when the caller enumerates.
            return Load(null)
                .Select(row => row.saup ?? "")
                .Where(saup => saup != "")
                .Distinct()
                .OrderBy(saup => saup)
                .ToList();
        }

        /// <summary>한 번 읽은 의사는 Dispose 전까지 다시 읽지 않음</summary>
        public class Find : IDisposable
        {
            private readonly Dictionary<string, DoctorModel> _rows;

            public Find(DoctorFindType type)
            {
                _rows = new Dictionary<string, DoctorModel>();
            }

            /// <summary>진찰실(의사 코드)의 의사, 없으면 이름이 빈 모델</summary>
            public DoctorModel GetDoctorModel(string jinchal, string ymd)
            {
                jinchal = jinchal ?? "";
                if (!_rows.TryGetValue(jinchal, out var found))
                {
                    // A miss is cached as a blank model that carries the requested code, so
                    // repeated misses don't query again; this includes the "" key that null is
                    // folded into. Later calls return this same instance, so changes a caller
                    // makes to it are seen by later callers of this Find.
                    _rows[jinchal] = found = FindRow(jinchal) ?? new DoctorModel { code = jinchal, name = "", myung = "", kwamok = "", saup = "" };
                }
                return found;
            }

            public void Dispose()
            {
                // After clearing, the next lookup on this instance reads the database again.
                _rows.Clear();
            }
        }
    }
}
