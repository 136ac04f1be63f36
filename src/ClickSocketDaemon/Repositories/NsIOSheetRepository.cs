/*
 * Pages nsiosheet rows for one chart in an inclusive date range, skipping io_dc '1'. Rows come
 * newest date first, then by shift, time and io_in_index.
 */
using cspModels.Cs2002;

namespace ClickSocketDaemon.Repositories {
  public class NsIOSheetRepository : RepositoryBase<NsIOSheet>, INsIOSheetRepository {
    public NsIOSheetRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<NsIOSheet> Find(FindChartArgs args) {
      string sql = string.Format("\r\nSELECT * FROM nsiosheet\r\nWHERE io_dc <> '1' \r\nAND io_chart = @Chart\r\nAND io_ymd >= @Symd\r\nAND io_ymd <= @Eymd\r\nORDER BY io_ymd DESC, io_shift, io_time, io_in_index\r\nLIMIT {0}, {1}", args.PageStartIndex, args.Count);
      return Query(sql, args);
    }
  }

  /// <summary>
  /// Also used by InsulinRepository.Find; it adds nothing to ArgsBase.
  /// </summary>
  public class FindChartArgs : ArgsBase {
  }
}
