/*
 * Pages consult rows for one chart within an inclusive Symd to Eymd range, skipping rows whose
 * con_dc is '1', newest first.
 */
namespace ClickSocketDaemon.Repositories {
  public class ConsultRepository : RepositoryBase<cspModels.Cs2002.Consult>, IConsultRepository {
    public ConsultRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<cspModels.Cs2002.Consult> Find(FindConsultArgs args) {
      // LIMIT takes the offset first, so PageStartIndex 20 and Count 10 return rows 21 to 30.
      string sql = string.Format("\r\nSELECT * FROM consult \r\nWHERE con_chart = @Chart\r\nAND con_ymd >= @Symd\r\nAND con_ymd <= @Eymd\r\nAND con_dc <> '1' \r\nORDER BY con_ymd DESC \r\nLIMIT {0}, {1}", args.PageStartIndex, args.Count);
      return Query(sql, args);
    }
  }

  public class FindConsultArgs : ArgsBase {
  }
}
