/*
 * Fetches one page of first-chart records for a chart number within an inclusive date range,
 * newest date and time first.
 */
using ClickSocketDaemon.Models;
using Dapper;
using SocketIOLib.WebApp.Dto;
using System.Collections.Generic;

namespace ClickSocketDaemon.Repositories
{
    public class FirstChartRepository : RepositoryBase<cspModels.Cs2002.Firstchart>, IFirstChartRepository
    {
        public FirstChartRepository() : base("cs2002")
        { }

        public IEnumerable<cspModels.Cs2002.Firstchart> Find(GetFirstChartsDto dto)
        {
            // ChartNo, StartYmd and EndYmd are bound from dto by name, while PageStartIndex and
            // Count are written into LIMIT offset, count; for example 20 and 10 return rows 21
            // through 30.
            var sql = $@"
SELECT
  fc_auto, fc_fymd, fc_time, fc_weibgu, fc_jinchal,
  fc_cc, fc_pi, fc_phx, fc_shx, fc_fhx, fc_ros, 
  fc_plan, fc_se, fc_lab, fc_diag
FROM firstchart
WHERE fc_chart = @ChartNo
AND fc_fymd >= @StartYmd
AND fc_fymd <= @EndYmd {CommonSql.GetWeibguSql("fc_weibgu", dto.Weib)}
AND fc_dc <> '1' 
ORDER BY fc_fymd DESC, fc_time DESC
LIMIT {dto.PageStartIndex}, {dto.Count} ";

            return Query(sql, dto);
        }
    }
}
