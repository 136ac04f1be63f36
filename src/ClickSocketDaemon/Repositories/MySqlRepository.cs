/*
 * Provides a single SELECT 1 round trip as a connectivity check.
 */
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using cspModCommon;
using cspModels.Cs2002;
using SocketIOLib.WebApp.Dto;
using ClickSocketDaemon.Repositories;
using MySql.Data.Types;

namespace ClickSocketDaemon.Repositories
{
    public class MySqlRepository : RepositoryBase<object>, IMySqlRepository
    {

        public MySqlRepository() : base("mysql")
        {
        }

        /// <summary>
        /// Goes straight to modCommon.DpQueryFirst on modCommon.myCon instead of the base helpers.
        /// The returned 1 is discarded, so only getting through the call matters.
        /// </summary>
        public void Ping()
        {
            string sql = "SELECT 1";
            modCommon.DpQueryFirst<int>(modCommon.myCon, sql, null, "mysql");
        }
        
    }
}
