/*
 * Lists the patients currently admitted, one row per chart, each with the Bscode and Jinchal
 * values that database functions derive from the chart's latest BshData, optionally narrowed to
 * given code prefixes.
 */
using ClickSocketDaemon.Models;
using Dapper;
using SocketIOLib.WebApp.Dto;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class IbwonRepository : RepositoryBase<IbwonModel>, IIbwonRepository
    {
        public IbwonRepository() : base("cs2002")
        {
            
        }

        public IEnumerable<IbwonModel> GetWards(GetWardsDto dto, List<string> wardCodes)
        {
            // Today is DATE_FORMAT(NOW(),'%Y%m%d'), so date columns compare as yyyyMMdd strings; a
            // row counts when it_gubun is not '2' or it_teymd is after today, and the ich period
            // covers today, an empty ch_endymd meaning open-ended. GROUP BY it_chart keeps one row
            // per chart and HAVING drops an empty Bscode.
            var sql = @"
WITH it AS (
    SELECT 
		it_auto,
        it_chart,
        it_ibymd,
        it_birthday,
        it_sex,
        it_suname,
        it_gubun,
        it_teymd,
        usf_bsh_latestdata(it_chart, DATE_FORMAT(NOW(), '%Y%m%d'), it_ibymd) AS BshData
    FROM 
        it
)
SELECT 
    it.it_auto as it_auto,
    it.it_chart as it_chart,
    it.it_birthday,
    it.it_sex,
    ich.ch_saup,
    ich.ch_yuhyung,
    it.it_suname,
    usf_bsh_conv('bscode', it.BshData) AS Bscode,
    usf_bsh_conv('jinchal', it.BshData) AS Jinchal
FROM 
    it
INNER JOIN 
    ich ON it.it_auto = ich.ch_itauto 
WHERE 
    ich.ch_jabo < '1'
    AND (
        it.it_gubun <> '2' 
        OR (it.it_gubun = '2' AND it.it_teymd > DATE_FORMAT(NOW(), '%Y%m%d'))
    )
    AND ich.ch_startymd <= DATE_FORMAT(NOW(), '%Y%m%d')
    AND (
        ich.ch_endymd = '' 
        OR ich.ch_endymd >= DATE_FORMAT(NOW(), '%Y%m%d')
    )
GROUP BY 
    it.it_chart  
HAVING 
    Bscode <> '' " + (wardCodes.Count > 0 ? "AND LEFT(Bscode, 3) IN @wardCodes" : "") + @"
ORDER BY 
    LEFT(Bscode, 9) ASC, 
    it.it_chart ASC, 
    it.it_ibymd DESC
";

            // The IN clause is added only for a non-empty list, so an empty wardCodes applies no
            // code filter; Dapper expands the list into one parameter per item, matched against
            // the first three characters of Bscode.
            return Query(sql, new { wardCodes });
        }
    }
}
