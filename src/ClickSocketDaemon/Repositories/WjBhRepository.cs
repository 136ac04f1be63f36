/*
 * Lists wj rows joined through bh_latest to their bh row and returns chart, name, sex, birthday,
 * wj_jinchal and bh_yuhyung as WjBh objects. Rows are filtered by WjSql and paged.
 */
using cspModels.Cs2002;
using ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories {
  public class WjBhRepository : RepositoryBase<WjBh>, IWjBhRepository {
    public WjBhRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<WjBh> FindAll(FindArgs args) {
      string whereSql = WjSql.GetSearchSql(args);
      // LIMIT is always applied here, so Count 0 returns no rows.
      string sql =
        $"\r\nSELECT \r\n  wj_chart, wj_suname, wj_sex, wj_birthday, wj_jinchal, bh.bh_yuhyung\r\nFROM wj w\r\nINNER JOIN bh_latest bl\r\nON wj_chart = bh_chart \r\nINNER JOIN bh\r\nON bl.bh_auto = bh.bh_auto {whereSql}\r\n{GetSortQuery(args.Sort)}\r\nLIMIT {args.PageStartIndex}, {args.Count}";
      return Query(sql, new {
        SearchString = "%" + args.SearchString + "%",
        args.Chart
      });
    }

    /// <summary>
    /// Only PatientName changes the order; every other value sorts by wj_chart.
    /// </summary>
    private string GetSortQuery(PatientSort sort) {
      string result = "";
      switch (sort) {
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
