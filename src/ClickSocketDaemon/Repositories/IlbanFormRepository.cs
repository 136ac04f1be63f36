/*
 * Reads the single ilbanform row with the highest form_dup, returning its code, dup number and
 * XML.
 */
using Dapper;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories
{
    public class IlbanFormRepository : RepositoryBase<cspModels.Cs2002.IlbanForm>, IIlbanFormRepository
    {
        public IlbanFormRepository() : base("cs2002", "ilbanform")
        { }

        public cspModels.Cs2002.IlbanForm FindLatestOne()
        {
            // The ordering spans the whole table, not one form_code, so the highest dup across all
            // codes wins.
            var sql = $@"
SELECT form_code, form_dup, form_xml FROM " + Table + @"
ORDER BY form_dup DESC
LIMIT 1 ";
            return this.QueryFirst(sql);
        }
    }
}
