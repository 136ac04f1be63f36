/*
 * Runs a callback while the given tables are locked on the shared modCommon.myCon connection. The
 * unlock sits in finally, so it runs whether the callback returns or throws.
 */
using Dapper;
using System;
using System.Runtime.CompilerServices;
using cspModCommon;

namespace ClickSocketDaemon.Utils
{
    public class LockTableUtil
    {
        public static TResult Lock<TResult>(string lockTables, Func<TResult> callback)
        {
            try
            {
                // lockTables is placed verbatim after LOCK TABLES, so it must already be valid
                // lock syntax, such as a table name followed by READ or WRITE.
                modCommon.myCon.Execute($"LOCK TABLES {lockTables}");
                return callback.Invoke();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                modCommon.myCon.Execute("UNLOCK TABLES");
            }
        }
    }
}
