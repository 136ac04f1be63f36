/*
 * Loads the chart rows of one exam visit joined with their result rows, with both table names
 * given by the caller, and turns each joined row into a ChLa pair through the base repository's
 * multi-mapping Query.
 */
using ClickSocketDaemon.Models;
using Dapper;
using SocketIOLib.WebApp.Dto;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class ChLaRepository : RepositoryBase<ChLa>, IChLaRepository
    {
        public ChLaRepository() : base("cs2002")
        {
            
        }


        /// <summary>
        /// 건진 차팅 & 검사결과 조인 리스트 불러오기
        /// </summary>
        public IEnumerable<ChLa> GetChLaJoinedList(string chTbl, string laTbl, long gdAuto, string chart, string ymd, string sebuGubun)
        {
            // Table names are concatenated because query parameters cannot stand for tables; the
            // filter values are bound by name, and rows flagged '1' in ch_dc or la_dc are left
            // out.
            var sql = @"
SELECT 
  ch_auto, ch_yscode, ch_myung, 
  la_auto, la_submyung, la_danwi, la_finishymd, la_jungsang, la_values, la_etc5 FROM " + chTbl + @"
INNER JOIN " + laTbl + @"
ON ch_gdauto = la_gdauto AND ch_auto = la_chauto AND la_dc <> '1'
WHERE ch_gdauto = @gdAuto
AND ch_chart = @chart
AND ch_ymd = @ymd
AND ch_gubun = '03'
AND ch_sebugubun = @sebuGubun
AND ( ch_mcodegubun = 'J' or ch_mcodegubun = 'M' )
AND ch_dc <> '1' 
ORDER BY ch_yuhyung ASC, ch_jinchal ASC, ch_gubun ASC, ch_dup1 ASC, la_dup ASC
";

            // "la_auto" is the split column, so it must stay the first La column in the SELECT
            // list; the columns before it fill Ch.
            return Query<cspModels.Cs2002.Ch, cspModels.Cs2002.La, ChLa>(
                sql,
                (ch, la) =>
                {
                    return new ChLa
                    {
                        Ch = ch,
                        La = la
                    };
                },
                new { gdAuto, chart, ymd, sebuGubun },
                "la_auto"
            );
        }

       
    }
}
