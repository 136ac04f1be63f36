/*
 * Lists one chart's exam visits from the gd03 table over an inclusive date range, one page at a
 * time, newest date first.
 */
using ClickSocketDaemon.Models;
using cspModels.Cs2002;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class Gd03Repository : RepositoryBase<Gd>, IGd03Repository
    {
        public Gd03Repository() : base("cs2002", "gd03")
        { }

        public IEnumerable<Gd> GetGumsaList(GetGumsaListArgs args)
        {
            // Every value, including the LIMIT offset and count, is bound as a parameter; the Weib
            // filter text from CommonSql follows the gd_dc condition.
            var sql = @"
SELECT gd_auto, gd_saup, gd_weibgu, gd_chart, gd_yuhyung, gd_jinchal, gd_ymd, gd_sebugubun, gd_chamgo, gd_sex, gd_nai FROM " + this.Table + @"
WHERE gd_chart = @chart
AND gd_ymd >= @symd
AND gd_ymd <= @eymd
AND gd_dc <> '1' " + CommonSql.GetWeibguSql("gd_weibgu", args.Weib) + @"
ORDER BY gd_ymd DESC, gd_weibgu 
LIMIT @PageStartIndex, @Count";

            return this.Query(sql, args);
        }
    }

    /// <summary>
    /// Adds no members, so chart, symd, eymd, PageStartIndex, Count and Weib, which the query
    /// reads, must come from WeibArgsBase.
    /// </summary>
    public class GetGumsaListArgs : WeibArgsBase
    {
        public GetGumsaListArgs()
        {
        }
    }
}
