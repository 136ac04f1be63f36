/*
 * Builds an optional AND filter on a column; a weib of 0 yields an empty string.
 */
namespace ClickSocketDaemon.Repositories
{
    public class CommonSql
    {
        public static string GetWeibguSql(string field, int weib)
        {
            if (weib != 0) { return $"\nAND {field} = '{weib}'"; }
            return "";
        }
    }
}
