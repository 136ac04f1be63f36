/*
 * Builds filtered history queries for one chart in a table chosen by
 * modCommon.HistoryTableNameSeek from the chart and the IsHanbang flag. Paging takes two steps.
 * FindYmdsDesc returns one page of distinct dd_ymd values, newest first, and FindByYmds then loads
 * every row of those dates, so a page never splits a date. Both use the clause from
 * GetConditionQuery and the dd_weibgu clause from CommonSql.
 */
using System.Linq;
using cspModCommon;
using cspModels.Cs2002;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories {
  public class DdRepository : RepositoryBase<Dd>, IDdRepository {
    /// <summary>
    /// ORs the chosen kinds together; a null condition or no true flag yields "", so no filter
    /// applies. Example: Dis plus Order.Inject give "AND (dd_gubun = 'C' OR (dd_gubun = 'B' AND
    /// (dd_hcode = '04')))".
    /// </summary>
    private string GetConditionQuery(PrescriptionCondition condition) {
      if (condition == null) {
        return "";
      }

      var conditions = new System.Collections.Generic.List<string>();
      if (condition.Dis) {
        conditions.Add("dd_gubun = 'C'");
      }

      if (condition.Note) {
        conditions.Add("dd_gubun = 'A'");
      }

      OrdersOptions ordersOption = condition.Order;
      if (ordersOption != null) {
        var orderConditions = new System.Collections.Generic.List<string>();
        if (ordersOption.Oral) {
          orderConditions.Add("(dd_hcode = '03' AND dd_mcode = '10')");
        }

        if (ordersOption.Inject) {
          orderConditions.Add("dd_hcode = '04'");
        }

        if (ordersOption.Exam) {
          orderConditions.Add("dd_hcode = '09'");
        }

        if (ordersOption.Radiation) {
          orderConditions.Add("dd_hcode IN ('10', '11', '12')");
        }

        if (ordersOption.Treat) {
          orderConditions.Add("dd_hcode = '08'");
        }

        // Order flags only narrow dd_gubun 'B' rows. If Order is set but no flag is true, no 'B'
        // clause is added at all, so those rows are not selected by it.
        if (orderConditions.Count > 0) {
          conditions.Add("(dd_gubun = 'B' AND (" + string.Join(" OR ", orderConditions) + "))");
        }
      }

      if (conditions.Count == 0) {
        return "";
      }

      string conditionStr = string.Join(" OR ", conditions);
      return $"\nAND ({conditionStr})";
    }

    public DdRepository() : base("cs2002") {
    }

    public System.Collections.Generic.IEnumerable<string> FindYmdsDesc(FindPrescriptionArgs args) {
      string conditionQuery = GetConditionQuery(args.Condition);
      string table = modCommon.HistoryTableNameSeek(args.Chart, args.IsHanbang);
      // GROUP BY makes each date appear once before LIMIT is applied, so Count counts dates, not
      // rows.
      string sql =
        $"\r\nSELECT dd_ymd FROM {table}\r\nWHERE dd_chart = @Chart \r\nAND dd_ymd >= @Symd\r\nAND dd_ymd <= @Eymd {conditionQuery} {CommonSql.GetWeibguSql("dd_weibgu", args.Weib)}\r\nGROUP BY dd_ymd\r\nORDER BY dd_ymd DESC\r\nLIMIT {args.PageStartIndex}, {args.Count}";
      return Query(sql, args).Select((Dd res) => res.Ymd);
    }

    public System.Collections.Generic.IEnumerable<Dd> FindByYmds(FindPrescriptionArgs args,
      System.Collections.Generic.IEnumerable<string> ymds) {
      string conditionQuery = GetConditionQuery(args.Condition);
      string table = modCommon.HistoryTableNameSeek(args.Chart, args.IsHanbang);
      string sql =
        $"\r\nSELECT * FROM {table}\r\nWHERE dd_chart = @chart \r\nAND dd_ymd IN @ymds {conditionQuery} {CommonSql.GetWeibguSql("dd_weibgu", args.Weib)}\r\nORDER BY dd_ymd DESC, dd_saup, dd_weibgu, dd_yuhyung, dd_jinchal, dd_gubun DESC, dd_dup";
      // Binds only the date list and Chart. Dapper expands IN @ymds into one parameter per date.
      return Query(sql, new {
        ymds,
        args.Chart
      });
    }
  }

  public class FindPrescriptionArgs : ArgsBase {
    public int Weib { get; set;}
    public bool IsHanbang { get; set;}
    public PrescriptionCondition Condition { get; set;}
  }
}
