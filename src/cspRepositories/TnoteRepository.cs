/*
 * Reads and writes tnote rows of cs2002 through RepositoryBase. Save and Update stamp indate and
 * updatedate from the database server's clock rather than from the object, so these stamps can't
 * be set by the caller.
 */
using System.Collections.Generic;
using ClickSocketDaemon.Repositories;
using cspModels.Cs2002;

namespace cspRepositories.Cs2002
{
    /// <summary>태블릿 노트 (table tnote)</summary>
    public class TnoteRepository : RepositoryBase<Tnote>, ITnoteRepository
    {
        public TnoteRepository() : base("cs2002", "tnote")
        {
        }

        /// <summary>차트/일자/종류/작성자의 노트</summary>
        public Tnote Find(string chart, string ymd, string kind, string userId)
        {
            // Several notes can match all four keys; only the one with the highest id is returned.
            string sql = $@"
SELECT * FROM {Table}
WHERE chart = @chart
AND ymd = @ymd
AND kind = @kind
AND user_id = @userId
ORDER BY id DESC
LIMIT 1";
            return QueryFirst(sql, new { chart, ymd, kind, userId });
        }

        public IEnumerable<Tnote> FindByChart(string chart)
        {
            // Notes are ordered newest ymd first and, within one ymd, highest id first.
            string sql = $@"
SELECT * FROM {Table}
WHERE chart = @chart
ORDER BY ymd DESC, id DESC";
            return Query(sql, new { chart });
        }

        public long Save(Tnote tnote)
        {
            // DATE_FORMAT writes indate as the server's year, month, day, hour, minute and second
            // digits with no separators.
            string sql = $@"
INSERT INTO {Table} (chart, ymd, kind, user_id, indate)
VALUES (@Chart, @Ymd, @Kind, @UserId, DATE_FORMAT(now(), '%Y%m%d%H%i%s'))";
            return Execute(sql, tnote);
        }

        public void Update(Tnote tnote)
        {
            // Every key column is rewritten from tnote, so a partly filled object overwrites
            // stored values with its blanks. indate is left as it was.
            string sql = $@"
UPDATE {Table} SET
  chart = @Chart,
  ymd = @Ymd,
  kind = @Kind,
  user_id = @UserId,
  updatedate = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE id = @Id";
            Execute(sql, tnote);
        }

        /// <summary>노트 삭제</summary>
        public void Delete(long id)
        {
            Execute($"DELETE FROM {Table} WHERE id = @id", new { id });
        }
    }
}
