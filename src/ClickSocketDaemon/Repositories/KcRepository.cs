/*
 * Pages every kc row of one chart with no date range, newest kc_ymd first and later kc_kctime
 * first within a day.
 */
using cspModels.Cs2002;

namespace ClickSocketDaemon.Repositories {
  public class KcRepository : RepositoryBase<Kc>, IKcRepository {
    public KcRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<Kc> FindAllDesc(KcFindAllDescArgs args) {
      // Only Chart, PageStartIndex and Count are read here.
      string sql = string.Format("\r\nSELECT * FROM kc\r\nWHERE kc_chart = @Chart\r\nORDER BY kc_ymd DESC, kc_kctime DESC \r\nLIMIT {0}, {1}", args.PageStartIndex, args.Count);
      return Query(sql, args);
    }
  }

  public class KcFindAllDescArgs : PageCountArgs {
  }
}
