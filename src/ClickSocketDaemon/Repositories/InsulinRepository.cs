/*
 * Pages insulin rows for one chart within an inclusive date range, excluding is_dc '1'.
 */
using cspModels.Cs2002;

namespace ClickSocketDaemon.Repositories {
  public class InsulinRepository : RepositoryBase<Insulin>, IInsulinRepository {
    public InsulinRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<Insulin> Find(FindChartArgs args) {
      // Dates descend, while times within one date ascend.
      string sql =
        $"\r\nSELECT * FROM insulin\r\nWHERE is_chart = @Chart\r\nAND is_ymd >= @Symd\r\nAND is_ymd <= @Eymd\r\nAND is_dc <> '1' \r\nORDER BY is_ymd DESC, is_time\r\nLIMIT {args.PageStartIndex}, {args.Count}";
      return Query(sql, args);
    }
  }
}
