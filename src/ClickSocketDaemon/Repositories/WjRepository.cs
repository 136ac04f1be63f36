/*
 * Reads and writes the wj table of cs2002. The jumin column goes only through modCommon helpers:
 * Encryptsql turns a plain value into SQL text for lookups and inserts, Decryptsql builds the
 * select expression, and DecryptValue finishes each row in memory. GetNextChart skips rows whose
 * wj_etc4 is '1', and GetLastCharts returns exactly those rows.
 */
using System.Collections.Generic;
using System.Linq;
using cspModCommon;
using cspModels.Cs2002;

namespace ClickSocketDaemon.Repositories {
  public class WjRepository : RepositoryBase<Wj>, IWjRepository {
    public WjRepository() : base("cs2002", "wj") {
    }

    /// <summary>
    /// The text from Encryptsql is placed straight into the WHERE clause, not bound. Returns the
    /// first match or null.
    /// </summary>
    public Wj FindByJumin(string jumin) {
      string encJumin = modCommon.Encryptsql(jumin);
      string sql = @"
SELECT wj_auto, wj_chart, wj_csuname, wj_birthday, wj_sex, wj_jinchal FROM wj 
WHERE wj_jumin = " + encJumin;
      return QueryFirst(sql);
    }

    /// <summary>
    /// Matches on digits only. Both phone columns lose every non-digit character, so the argument
    /// must be digits too, and "1234" finds any number that contains it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Wj> FindByPhoneNumber(string phoneNumber) {
      string decryptJumin = modCommon.Decryptsql("wj_jumin", "wj_jumin");
      string sql = $@"
SELECT wj_auto, wj_chart, wj_csuname, wj_birthday, wj_sex, wj_jinchal, {decryptJumin} FROM wj 
WHERE REGEXP_REPLACE(wj_tel, '[^0-9]', '') LIKE @phoneNumber
OR REGEXP_REPLACE(wj_hptel, '[^0-9]', '') LIKE @phoneNumber";
      IEnumerable<Wj> wjList = Query(sql, new {
        phoneNumber = "%" + phoneNumber + "%"

      });
      // Changes the buffered rows in place, so the returned list holds decrypted Jumin values.
      foreach (Wj wj in wjList) {
        wj.Jumin = modCommon.DecryptValue(wj.Jumin, "");
      }

      return wjList;
    }

    /// <summary>
    /// Jumin goes in as Encryptsql text; every other column binds from wj's properties. Returns
    /// LAST_INSERT_ID.
    /// </summary>
    public long Save(Wj wj) {
      string sql = $@"
INSERT INTO wj (
  wj_auto, wj_chart, wj_suname, wj_csuname, wj_jumin, wj_tel, wj_post, wj_bunji, wj_gongje, 
  wj_fymd, wj_lymd, wj_chamgo, wj_kwamok, wj_jinchal, wj_pdoctor, wj_xray, wj_ibdc, wj_wedc, 
  wj_mansung, wj_username, wj_hptel, wj_email, wj_famnum, wj_hanbang, wj_etc1, wj_etc2, wj_etc3, 
  wj_um, wj_black, wj_memo, wj_wekuk, wj_birthday, wj_etc4, wj_etc5, wj_etc6, wj_etc7, wj_etc8, 
  wj_ptseq, wj_juso, wj_etc9, wj_etc10, wj_etc11, wj_etc12, wj_etc13, wj_etc14, wj_etc15, wj_enctype, 
  wj_sex, wj_rtf, wj_memoRtf, wj_etc16, wj_etc17, wj_etc18, wj_etc19, wj_etc20, wj_etc21, wj_etc22, 
  wj_etc23, wj_etc24, wj_etc25)
VALUES (
  @Auto, @Chart, @Suname, @CSuname, " + modCommon.Encryptsql(wj.Jumin) + $@", @Tel, @Post, @Bunji, @Gongje, @Fymd, @Lymd, @Chamgo, 
  @Kwamok, @Jinchal, @Pdoctor, @Xray, @Ibdc, @Wedc, @Mansung, @Username, @Hptel, @Email, @Famnum, 
  @Hanbang, @Etc1, @Etc2, @Etc3, @Um, @Black, @Memo, @Wekuk, @Birthday, @Etc4, @Etc5, @Etc6, @Etc7, 
  @Etc8, @Ptseq, @Juso, @Etc9, @Etc10, @Etc11, @Etc12, @Etc13, @Etc14, @Etc15, @Enctype, @Sex, 
  @Rtf, @MemoRtf, @Etc16, @Etc17, @Etc18, @Etc19, @Etc20, @Etc21, @Etc22, @Etc23, @Etc24, @Etc25
); 
";
      return Execute(sql, wj);
    }

    public string GetNextChart() {
      string sql = @"
SELECT MAX(wj_chart) chart FROM wj
WHERE wj_etc4 <> '1'";
      // A null or non-numeric maximum leaves num at 0, so the result is "00000001"; "00001234"
      // yields "00001235". The 8-digit format pads but never truncates.
      int.TryParse(QueryFirst<string>(sql, null), out var num);
      return string.Format("{0:00000000}", num + 1);
    }

    /// <summary>
    /// Returns the charts GetNextChart leaves out, using Table, which the constructor sets to "wj".
    /// </summary>
    public List<string> GetLastCharts() {
      string sql = @"
SELECT wj_chart FROM " + Table + @"
WHERE wj_etc4 = '1' ";
      return Query<string>(sql).ToList();
    }
  }
}
