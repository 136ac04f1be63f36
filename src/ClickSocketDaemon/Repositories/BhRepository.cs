/*
 * Reads and inserts rows of the bh table in the cs2002 database through RepositoryBase, which
 * opens a connection for each call. Both lookups return the row with the latest bh_chymd, or null
 * when none matches. The args overload adds filters chosen by the Yuhyung code. FindOneArgs
 * carries the named parameters that overload binds.
 */
namespace ClickSocketDaemon.Repositories {
  public class BhRepository : RepositoryBase<cspModels.Cs2002.Bh>, IBhRepository {
    public BhRepository() : base("cs2002", "bh") {
    }

    /// <summary>
    /// Has no date bound, so a row dated after today can still be returned. Names the bh table
    /// directly rather than going through Table.
    /// </summary>
    public cspModels.Cs2002.Bh FindOne(string chart, string yuhyung) {
      string sql = $@"
SELECT * FROM bh
WHERE bh_chart = @chart
AND bh_yuhyung = @yuhyung
ORDER BY bh_chymd DESC";
      return QueryFirst(sql, new {
        chart,
        yuhyung
      });
    }

    /// <summary>
    /// Yuhyung must be non-null, since it is trimmed. The date filter compares bh_chymd as yyyyMMdd
    /// text with today, inclusive.
    /// </summary>
    public cspModels.Cs2002.Bh FindOne(FindOneArgs args) {
      string sql = $@"
SELECT * FROM {this.Table}
WHERE bh_chart = @Chart
AND bh_yuhyung = @Yuhyung
AND bh_chymd <= DATE_FORMAT(now(), '%Y%m%d')";

      // Trimming lets " 04" and "04 " take the same branch. Any code other than "04" or "05" adds
      // no extra filter.
      if (args.Yuhyung.Trim() == "04")
        sql += "\r\nAND bh_jungno = @JungNO";
      else if (args.Yuhyung.Trim() == "05")
        sql += "\r\nAND bh_saupkiho = @Saupkiho\r\nAND bh_jongbl = @Jongbl";

      sql += "\r\nORDER BY bh_chymd DESC\r\nLIMIT 1";
      return QueryFirst(sql, args);
    }

    /// <summary>
    /// Returns LAST_INSERT_ID read on the same connection by RepositoryBase.Execute, not the
    /// affected-row count.
    /// </summary>
    public long Save(cspModels.Cs2002.Bh bh) {
      string sql = $@"
INSERT INTO {this.Table} (
  bh_auto, bh_wjauto, bh_chart, bh_chymd, bh_yuhyung, bh_saupkiho, bh_kwange, bh_piboname, bh_pibojumin, 
  bh_jungno, bh_jongbl, bh_upchemyung, bh_sungkiho, bh_sagoymd, bh_okymd, bh_username, bh_acceptno, 
  bh_vouchno, bh_etc1, bh_etc2, bh_etc3, bh_etc4, bh_etc5, bh_enctype)
VALUES (
  @Auto, @WjAuto, @Chart, @ChYmd, @Yuhyung, @Saupkiho, @Kwange, @Piboname, @Pibojumin, 
  @Jungno, @Jongbl, @Upchemyung, @Sungkiho, @Sagoymd, @Okymd, @Username, @Acceptno, 
  @Vouchno, @Etc1, @Etc2, @Etc3, @Etc4, @Etc5, @Enctype
); 
";
      return Execute(sql, bh);
    }
  }

  public class FindOneArgs {
    public string Chart { get; set;}
    public string Yuhyung { get; set;}
    public string JungNO { get; set;}
    public string Saupkiho { get; set;}
    public string Jongbl { get; set;}
  }
}
