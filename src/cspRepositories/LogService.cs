/*
 * Implements ILogService by passing every argument unchanged to CsLog.Save, so callers can use the
 * interface.
 */
using cspModCommon;

namespace cspRepositories.Cs2002
{
    /// <summary>저장/삭제 이력 (CsLog, table cslog)</summary>
    public class LogService : ILogService
    {
        public void Save(string database, string table, SaveLogKind kind, string userId, string where)
        {
            CsLog.Save(database, table, kind, userId, where);
        }
    }
}
