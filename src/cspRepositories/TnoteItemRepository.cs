/*
 * Reads and writes tnote_item rows through RepositoryBase, which the constructor binds to the
 * cs2002 tnote_item table. Every statement uses the base Table name, with named parameters taken
 * from the item's properties or from an anonymous object.
 */
using System.Collections.Generic;
using ClickSocketDaemon.Repositories;
using cspModels.Cs2002;

namespace cspRepositories.Cs2002
{
    /// <summary>태블릿 노트 페이지 (table tnote_item, image = gzip)</summary>
    public class TnoteItemRepository : RepositoryBase<TnoteItem>, ITnoteItemRepository
    {
        public TnoteItemRepository() : base("cs2002", "tnote_item")
        {
        }

        public IEnumerable<TnoteItem> FindByTnoteId(long tnoteId)
        {
            // A note's pages come back in page order.
            string sql = $@"
SELECT * FROM {Table}
WHERE tnote_id = @tnoteId
ORDER BY page";
            return Query(sql, new { tnoteId });
        }

        public long Save(TnoteItem item)
        {
            return Execute(InsertSql, item);
        }

        public void SaveAll(List<TnoteItem> items)
        {
            // The whole list is handed to Execute as the parameter object, together with the same
            // insert text used for a single row.
            Execute(InsertSql, items);
        }

        public void Update(TnoteItem item)
        {
            // All three columns are overwritten, so the item must carry its current TnoteId, Page
            // and Image, not only the one that changed.
            string sql = $@"
UPDATE {Table} SET
  tnote_id = @TnoteId,
  page = @Page,
  image = @Image
WHERE id = @Id";
            Execute(sql, item);
        }

        public void DeleteByTnoteId(long tnoteId)
        {
            Execute($"DELETE FROM {Table} WHERE tnote_id = @tnoteId", new { tnoteId });
        }

        public void Delete(IEnumerable<long> ids)
        {
            // ids is passed as a single parameter to the IN list.
            Execute($"DELETE FROM {Table} WHERE id IN @ids", new { ids });
        }

        private string InsertSql => $@"
INSERT INTO {Table} (tnote_id, page, image)
VALUES (@TnoteId, @Page, @Image)";
    }
}
