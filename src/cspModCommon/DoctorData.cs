using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace cspModCommon
{
    /// <summary>
    /// 의사 조회 방식. Cache: 프로그램 전체에서 한 번 읽은 목록, 준용: Find 객체마다 한 번 읽은 목록,
    /// Query/Oper: 조회할 때마다 DB에서 읽음.
    /// </summary>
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
        public string ymd { get; set; }
        public string jungji { get; set; }
    }

    public static class DoctorData
    {
        private const string SelectSql = @"
SELECT doctor_code AS code, doctor_name AS name, doctor_myung AS myung, doctor_kwamok AS kwamok,
  doctor_saup AS saup, doctor_ymd AS ymd, doctor_jungji AS jungji
FROM doctor";

        private static readonly Lazy<List<DoctorModel>> _cache =
            new Lazy<List<DoctorModel>>(() => Load(null), LazyThreadSafetyMode.PublicationOnly);

        private static List<DoctorModel> Load(string doctorCode)
        {
            var sql = doctorCode == null ? SelectSql : SelectSql + " WHERE doctor_code = @doctorCode";
            return MyConnection.Query<DoctorModel>(sql, new { doctorCode });
        }

        /// <summary>ymd에 유효한 행 (doctor_ymd ≤ ymd, 중지일 없음 또는 ≥ ymd), 없으면 그 코드의 최근 행</summary>
        private static DoctorModel Select(IEnumerable<DoctorModel> rows, string doctorCode, string ymd)
        {
            if (string.IsNullOrEmpty(ymd)) ymd = DateTime.Now.ToString("yyyyMMdd");
            var candidates = rows.Where(row => row.code == doctorCode)
                .OrderByDescending(row => row.ymd ?? "")
                .ToList();
            return candidates.FirstOrDefault(row => string.CompareOrdinal(row.ymd ?? "", ymd) <= 0
                    && (string.IsNullOrEmpty(row.jungji) || string.CompareOrdinal(row.jungji, ymd) >= 0))
                ?? candidates.FirstOrDefault();
        }

        internal static DoctorModel FindRow(string doctorCode, string ymd)
        {
            if (string.IsNullOrEmpty(doctorCode)) return null;
            return Select(Load(doctorCode), doctorCode, ymd);
        }

        /// <summary>의사의 사업장 (없으면 "")</summary>
        public static string GetSaup(string doctorCode, string ymd)
        {
            return FindRow(doctorCode, ymd)?.saup ?? "";
        }

        /// <summary>의사들의 사업장 목록 (호출하는 곳은 ymd null: 모든 의사)</summary>
        public static IEnumerable<string> GetSaups(string ymd)
        {
            return Load(null)
                .Select(row => row.saup ?? "")
                .Where(saup => saup != "")
                .Distinct()
                .OrderBy(saup => saup)
                .ToList();
        }

        public class Find : IDisposable
        {
            private readonly DoctorFindType _type;
            private List<DoctorModel> _rows;

            public Find(DoctorFindType type)
            {
                _type = type;
            }

            /// <summary>진찰실(의사 코드)의 의사, 없으면 이름이 빈 모델</summary>
            public DoctorModel GetDoctorModel(string jinchal, string ymd)
            {
                DoctorModel found = null;
                if (!string.IsNullOrEmpty(jinchal))
                {
                    switch (_type)
                    {
                        case DoctorFindType.Cache:
                            found = Select(_cache.Value, jinchal, ymd);
                            break;
                        case DoctorFindType.준용:
                            _rows = _rows ?? Load(null);
                            found = Select(_rows, jinchal, ymd);
                            break;
                        default:
                            found = FindRow(jinchal, ymd);
                            break;
                    }
                }
                return found ?? new DoctorModel { code = jinchal ?? "", name = "", myung = "", kwamok = "", saup = "" };
            }

            public void Dispose()
            {
                _rows = null;
            }
        }
    }
}
