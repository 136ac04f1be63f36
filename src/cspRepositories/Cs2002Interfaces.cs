/*
 * Declares contracts for the tnote and tnote_item repositories and for the save log, so callers
 * can depend on these interfaces rather than on the concrete classes.
 */
using System.Collections.Generic;
using cspModCommon;
using cspModels.Cs2002;

namespace cspRepositories.Cs2002
{
    public interface ITnoteRepository
    {
        Tnote Find(string chart, string ymd, string kind, string userId);
        IEnumerable<Tnote> FindByChart(string chart);
        /// <summary>
        /// Save returns a long while Update and Delete return nothing.
        /// </summary>
        long Save(Tnote tnote);
        void Update(Tnote tnote);
        void Delete(long id);
    }

    public interface ITnoteItemRepository
    {
        IEnumerable<TnoteItem> FindByTnoteId(long tnoteId);
        long Save(TnoteItem item);
        void SaveAll(List<TnoteItem> items);
        void Update(TnoteItem item);
        void DeleteByTnoteId(long tnoteId);
        void Delete(IEnumerable<long> ids);
    }

    public interface ILogService
    {
        void Save(string database, string table, SaveLogKind kind, string userId, string where);
    }
}
