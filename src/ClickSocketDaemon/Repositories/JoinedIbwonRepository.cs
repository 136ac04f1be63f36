/*
 * Lists it rows dated today or earlier that join to an ich row active today and to a wj row, one
 * result per it_chart. The SQL pulls bsh data for each row through usf_bsh_latestdata and splits
 * it with usf_bsh_conv. Dapper multi-mapping then cuts each result row into It, Ich, Wj and Bsh
 * objects. WjSql supplies the search filter and GetSortQuery the ordering.
 */
using System.Linq;
using cspModels.Cs2002;
using ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories {
  public class JoinedIbwonRepository : RepositoryBase<JoinedIbwon>, IJoinedIbwonRepository {
    public JoinedIbwonRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<JoinedIbwon> Find(FindArgs args) {
      string whereSql = WjSql.GetSearchSql(args);
      // Holds a SQL expression, not a value, so MySQL evaluates each use as today's date in
      // yyyyMMdd form.
      string today = "DATE_FORMAT(now(), '%Y%m%d')";

      // When PageStartIndex and Count are both 0, LIMIT is dropped and every chart is returned;
      // otherwise LIMIT takes offset, count.
      string sql = $@"
WITH it AS (
  SELECT 
    it_auto, it_chart, it_ibymd, 
    usf_bsh_latestdata(it_chart, {today}, it_ibymd) AS BshData
  FROM it
  WHERE it_ibymd <= {today}
),
ich AS (
  SELECT ch_itauto, ch_yuhyung FROM ich
  WHERE ch_startymd <= {today}
  AND (ch_endymd = '' OR ch_endymd >= {today})
  AND ch_jabo < '1'
),
wj AS (
  SELECT wj_chart, wj_suname, wj_birthday, wj_sex FROM wj
)
SELECT *, 
  usf_bsh_conv('bscode', it.BshData) bsh_bscode, 
  usf_bsh_conv('jinchal', it.BshData) bsh_jinchal
FROM it 
INNER JOIN ich
ON it.it_auto = ich.ch_itauto
INNER JOIN wj
ON it.it_chart = wj.wj_chart {whereSql}
GROUP BY it_chart
{GetSortQuery(args.Sort)}
{(args.PageStartIndex == 0 && args.Count == 0 ? "" : $"LIMIT {args.PageStartIndex}, {args.Count}")}";
      // splitOn must follow the column order of SELECT *. Columns before ch_itauto fill It,
      // including BshData; columns up to wj_chart fill Ich; columns up to bsh_bscode fill Wj; the
      // rest fill Bsh. SearchString is wrapped in % for a substring match and is used only when
      // WjSql added a search clause.
      return Query<It, Ich, Wj, Bsh, JoinedIbwon>(sql, (it, ich, wj, bsh) => new JoinedIbwon {
        It = it,
        Ich = ich,
        Wj = wj,
        Bsh = bsh
      }, new {
        SearchString = "%" + args.SearchString + "%",
        args.Chart
      }, "ch_itauto, wj_chart, bsh_bscode");
    }

    /// <summary>
    /// Runs the full query and keeps the first row, or null when none is found.
    /// </summary>
    public JoinedIbwon FindFirst(FindArgs args) {
      return Find(args).FirstOrDefault();
    }

    /// <summary>
    /// BedNumber sorts by bsh_bscode and PatientName by wj_suname; any other value falls back to
    /// wj_chart.
    /// </summary>
    private string GetSortQuery(PatientSort sort) {
      string result = "";
      switch (sort) {
        case PatientSort.BedNumber:
          result = "ORDER BY bsh_bscode";
          break;
        case PatientSort.PatientName:
          result = "ORDER BY wj_suname";
          break;
        default:
          result = "ORDER BY wj_chart";
          break;
      }

      return result;
    }
  }
}
