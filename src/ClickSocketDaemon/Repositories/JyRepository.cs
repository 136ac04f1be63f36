/*
 * Collects jy rows for one chart from per-month tables named jyYYYYMM, walking the months from
 * DateUtils.LoopMonthRangeDesc between Eymd and Symd. Months whose table TableManagement does not
 * report as existing are skipped. Rows are gathered until one page is covered, then sorted and
 * paged in memory.
 */
using System.Collections.Generic;
using System.Linq;
using cspModCommon;
using cspModels.Jinryo;

namespace ClickSocketDaemon.Repositories {
  public class JyRepository : RepositoryBase<Jy>, IJyRepository {
    public JyRepository(string database) : base(database) {
    }

    public IEnumerable<Jy> FindPrescriptions(ArgsBase args) {
      List<Jy> jyList = new List<Jy>();
      // A date that fails to parse leaves DateTime.MinValue, which then bounds the month range.
      System.DateTime.TryParseExact(args.Symd, "yyyyMMdd", null,
        System.Globalization.DateTimeStyles.None, out var symd);
      System.DateTime.TryParseExact(args.Eymd, "yyyyMMdd", null,
        System.Globalization.DateTimeStyles.None, out var eymd);
      TableManagement tableManagement = TableManagement.Instance;
      foreach (System.DateTime monthDateTime in DateUtils.LoopMonthRangeDesc(eymd, symd)) {
        string table = $"jy{monthDateTime:yyyyMM}";
        if (tableManagement.Exists(Database, table)) {
          string sql = $@"
SELECT jy_auto, jy_ymd, jy_chart, jy_yscode, jy_myung, jy_ilto, jy_haesu, jy_chongto, jy_yongbup, jy_dup, jy_gu, jy_mcauto FROM {table}
WHERE jy_chart = @Chart
AND jy_ymd >= @Symd
AND jy_ymd <= @Eymd
AND jy_dc <> '1'
ORDER BY jy_ymd DESC, jy_dup ";
          jyList.AddRange(Query(sql, args));
          // Stops once enough rows exist: PageStartIndex 20 and Count 10 stop after 30 rows. The
          // check runs only after a table was queried.
          if (jyList.Count >= args.PageStartIndex + args.Count) {
            break;
          }
        }
      }

      // Re-sorts the merged months by jy_ymd descending, then jy_dup, before applying the offset
      // and count.
      return jyList.OrderByDescending((Jy jy) => jy.Ymd).ThenBy((Jy jy) => jy.Dup)
        .Skip(args.PageStartIndex).Take(args.Count);
    }
  }
}
