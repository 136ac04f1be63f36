/*
 * Answers inpatient lookups against the database. It turns a bed code into ward and room names
 * through a bscode map loaded on first use, lists the 3-character ward codes tied to a jinchal
 * value, and fetches a chart's latest admission as of a ymd value together with its matching ich
 * row. GetBsCodeStr_DongSil and GetIbwonData return empty strings or a placeholder rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace cspModCommon
{
    /// <summary>입원 (tables it, ich, bsh; 병동/병실 이름 table bscode)</summary>
    public class clsIt
    {
        /// <summary>입원 환자 한 명의 입원 정보</summary>
        public class Itch
        {
            public string chart { get; set; }
            public string ibYmd { get; set; }
            public string fymd { get; set; }
            public string suname { get; set; }
            public string birthDay { get; set; }
            public string sex { get; set; }
            public string saup { get; set; }
            public string yuhyung { get; set; }
            public string bsCode { get; set; }
            public string jinchal { get; set; }
        }

        /// <summary>bs_code (병동 3자리, 병실 7자리) → bs_name</summary>
        private static readonly Lazy<Dictionary<string, string>> _bsNames = new Lazy<Dictionary<string, string>>(
            () => MyConnection.Query<(string, string)>("SELECT bs_code, bs_name FROM bscode").ToCodeNames(),
            LazyThreadSafetyMode.PublicationOnly);

        /// <summary>병상 코드(병동 3 + 병실 4 + 병상 2)의 "병동 병실" 이름</summary>
        public static string GetBsCodeStr_DongSil(string bsCode)
        {
            var code = bsCode?.Trim() ?? "";
            if (code == "") return "";

            // The first call loads all of bscode. Under PublicationOnly, threads that race on that
            // first call may each run the query, but only one dictionary is kept, and a failed
            // load is tried again on the next call.
            var names = _bsNames.Value;
            // Example: "W01R10101" gives the ward key "W01" and the room key "W01R101". When a
            // name is missing or empty, the code parts "W01" and "R101" are used instead, giving
            // "W01 R101". Codes shorter than 7 characters return the ward part alone.
            var dong = code.Length > 3 ? code.Substring(0, 3) : code;
            var dongName = names.TryGetValue(dong, out var name) && name != "" ? name : dong;
            if (code.Length < 7) return dongName;

            var silName = names.TryGetValue(code.Substring(0, 7), out name) && name != "" ? name : code.Substring(3, 4);
            return $"{dongName} {silName}";
        }

        /// <summary>간호단위(사용자의 진찰실 코드)가 보는 병동 코드(3자리) 목록</summary>
        public static List<string> getWards(string jinchal)
        {
            // Only 3-character bs_code rows count as wards, and they come back sorted by code.
            return MyConnection.Query<string>(
                "SELECT bs_code FROM bscode WHERE CHAR_LENGTH(bs_code) = 3 AND bs_ward = @jinchal ORDER BY bs_code",
                new { jinchal });
        }

        /// <summary>ymd에 입원 중인 chart의 입원 정보 (입원 중이 아니면 ibYmd = "")</summary>
        public static Itch GetIbwonData(string chart, string ymd, string fields)
        {
            // fields is inserted into the inner select and must include it_chart, it_ibymd,
            // it_suname, it_birthday, it_sex and it_auto, which the outer query reads. The inner
            // query keeps admissions that start on or before @ymd and either are not it_gubun '2'
            // or have an it_teymd on or after @ymd. The left join adds the ich row valid at @ymd,
            // and the latest it_ibymd wins. fymd repeats ibYmd.
            var sql = $@"
SELECT t.it_chart AS chart, t.it_ibymd AS ibYmd, t.it_ibymd AS fymd, t.it_suname AS suname,
  t.it_birthday AS birthDay, t.it_sex AS sex, ich.ch_saup AS saup, ich.ch_yuhyung AS yuhyung,
  usf_bsh_conv('bscode', usf_bsh_latestdata(t.it_chart, @ymd, t.it_ibymd)) AS bsCode,
  usf_bsh_conv('jinchal', usf_bsh_latestdata(t.it_chart, @ymd, t.it_ibymd)) AS jinchal
FROM (
  SELECT {fields} FROM it
  WHERE it_chart = @chart
  AND it_ibymd <= @ymd
  AND (it_gubun <> '2' OR it_teymd >= @ymd)
) t
LEFT JOIN ich ON ich.ch_itauto = t.it_auto
  AND ich.ch_jabo < '1'
  AND ich.ch_startymd <= @ymd
  AND (ich.ch_endymd = '' OR ich.ch_endymd >= @ymd)
ORDER BY t.it_ibymd DESC
LIMIT 1";
            // When nothing matches, the placeholder keeps the chart and blanks every other field,
            // so callers test ibYmd == "" rather than null.
            return MyConnection.QueryFirst<Itch>(sql, new { chart, ymd })
                ?? new Itch
                {
                    chart = chart, ibYmd = "", fymd = "", suname = "", birthDay = "", sex = "",
                    saup = "", yuhyung = "", bsCode = "", jinchal = ""
                };
        }
    }
}
