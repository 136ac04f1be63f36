/*
 * Builds the WHERE clause shared by the patient list queries. It ORs every condition that applies
 * and returns "" when none does. Example: Chart "00000012" with SearchString "900101" gives chart
 * equals, chart LIKE, name LIKE and birthday LIKE.
 */
namespace ClickSocketDaemon.Repositories {
  public class WjSql {
    public static string GetSearchSql(FindArgs args) {
      System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
      string str = "";
      if (!string.IsNullOrWhiteSpace(args.Chart)) {
        list.Add("wj_chart = @Chart");
      }
      if (!string.IsNullOrWhiteSpace(args.SearchString)) {
        list.Add("wj_chart LIKE @SearchString");
        list.Add("wj_suname LIKE @SearchString");
        // Birthday matching needs at least 6 characters that parse as an int; digit strings too
        // long for int skip it.
        if (args.SearchString.Length >= 6 && int.TryParse(args.SearchString, out _)) {
          list.Add("wj_birthday LIKE @SearchString");
        }
      }
      if (list.Count > 0) {
        str = "\n WHERE " + string.Join("\n OR ", list);
      }
      return str;
    }
  }
}
