/*
 * Pages nstpr rows for one chart within an inclusive ntpr_ymd range, newest first.
 */
using cspModels.Cs2002;

namespace ClickSocketDaemon.Repositories {
  public class NstprRepository : RepositoryBase<Nstpr>, INstprRepository {
    public NstprRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<Nstpr> Find(ArgsBase args) {
      // Unlike the neighbouring queries, this one applies no dc column filter.
      string sql = string.Format("\r\nSELECT * FROM nstpr\r\nWHERE ntpr_chart = @Chart\r\nAND ntpr_ymd >= @Symd\r\nAND ntpr_ymd <= @Eymd\r\nORDER BY ntpr_ymd DESC \r\nLIMIT {0}, {1}", args.PageStartIndex, args.Count);
      return Query(sql, args);
    }
  }
}
