/*
 * Stores, reads and deletes tnote headers and their per-page items. Item images are compressed
 * with GZipUtils on write and decompressed on read. A tnote is found by chart, ymd, kind and user
 * id. Every insert, update and delete is paired with a _logService.Save entry that names the table
 * and a where clause. SaveTnote saves the header, then either writes all pages fresh or merges
 * them into the stored pages, and finally deletes stored pages above the highest submitted page.
 * DeleteTnote removes the items before the header and logs each step before its delete call.
 */
using cspModCommon;
using cspModels.Cs2002;
using cspRepositories.Cs2002;
using SocketIOLib.WebApp.Dto;
using System.Linq;
using ConvenientLib.Compressions.Utils;

namespace ClickSocketDaemon.Services
{
    public class TnoteService : ITnoteService
    {
        private readonly ILogService _logService;
        private readonly ITnoteRepository _tnoteRepository;
        private readonly ITnoteItemRepository _tnoteItemRepository;

        public TnoteService(ILogService logService,ITnoteRepository tnoteRepository,ITnoteItemRepository tnoteItemRepository)
        {
            _logService = logService;
            _tnoteRepository = tnoteRepository;
            _tnoteItemRepository = tnoteItemRepository;
        }

        public DeleteTnoteResult DeleteTnote(DeleteTnoteDto dto)
        {
            var tnoteId = dto.TnoteId;
            
            // A TnoteId of 0 means the header is looked up by its four key fields. If nothing is
            // found the id stays 0, which is reported as nothing to delete.
            if (dto.TnoteId == 0)
            {
                tnoteId = _tnoteRepository.Find(dto.ChartNo, dto.Ymd, dto.Kind, dto.UserId)?.Id ?? 0;
            }

            bool hasTnote = tnoteId > 0;

            if (hasTnote)
            {
                // Items are removed before the header, and each log entry is written before its
                // matching delete.
                _logService.Save("cs2002", "tnote_item", SaveLogKind.Delete,
                    userId: dto.UserId, where: $"AND tnote_id = {tnoteId}");
                _tnoteItemRepository.DeleteByTnoteId(tnoteId);
                _logService.Save("cs2002", "tnote", SaveLogKind.Delete,
                    userId: dto.UserId, where: $"AND id = {tnoteId}");
                _tnoteRepository.Delete(tnoteId);
            }

            // A missing tnote is not an error: Success is false and only the message differs.
            return new DeleteTnoteResult
            {
                Success = hasTnote,
                Message = hasTnote ? "삭제되었습니다." : "삭제할 데이터가 없습니다."
            };
        }

        public GetTnoteHistoriesResult GetHistories(GetTnoteHistoriesDto dto)
        {
            var histories = _tnoteRepository.FindByChart(dto.ChartNo).Select(tnote=> new TnoteHistoryDto
            {
                TnoteId = tnote.Id,
                Ymd = tnote.Ymd,
                Kind = tnote.Kind,
                UserId = tnote.UserId
            });

            return new GetTnoteHistoriesResult
            {
                Histories = histories.ToList()
            };
        }
        
        public GetTnoteItemsResult GetTnoteItems(GetTnoteItemsDto dto)
        {
            Tnote tnote = _tnoteRepository.Find(dto.ChartNo, dto.Ymd, dto.Kind, dto.UserId);

            // No header means an empty result with default TnoteId and Items instead of an
            // exception.
            if (tnote is null)
            {
                return new GetTnoteItemsResult();
            }

            var items = _tnoteItemRepository.FindByTnoteId(tnote.Id).Select(item => new TnoteItemDto
            {
                Id = item.Id,
                TnoteId = item.TnoteId,
                Page = item.Page,
                Image = GZipUtils.Decompress(item.Image)
            });

            return new GetTnoteItemsResult
            {
                TnoteId = tnote.Id,
                UserId = tnote.UserId,
                Items = items.ToList()
            };
        }

        /// <summary>
        /// Merges submitted pages into the existing ones. A matching page is rewritten only when
        /// IsChanged is set. A submitted page with no match is appended after the current highest
        /// stored page, not saved at its own number. For example, with pages 1–3 stored and pages
        /// 1, 2, 5, 6 submitted, 5 and 6 are stored as 4 and 5. Returns the number of inserts plus
        /// updates. The caller only calls this when tnoteItems is non-empty, so Max has values.
        /// </summary>
        private int UpdateTnoteItems(long tnoteId, SaveTnoteDto dto, System.Collections.Generic.List<TnoteItem> tnoteItems)
        {
            int newPage = 0;
            int saveCount = 0;

            foreach (var item in dto.Data)
            {
                var tnoteItem = tnoteItems.FirstOrDefault(tItem => tItem.TnoteId == tnoteId && tItem.Page == item.Page);

                if (tnoteItem is null)
                {
                    saveCount++;

                    // tnoteItems is not updated here, so newPage carries the count forward: the
                    // first new page is max+1 and each further one adds 1.
                    newPage = newPage == 0 ? tnoteItems.Max(i => i.Page) + 1 : newPage + 1;
                    _tnoteItemRepository.Save(new TnoteItem
                    {
                        TnoteId = tnoteId,
                        Page = newPage,
                        Image = GZipUtils.Compress(item.Image)
                    });

                    _logService.Save("cs2002", "tnote_item", SaveLogKind.Insert,
                        userId: dto.UserId, where: $"AND tnote_id = {tnoteId} AND page = {newPage}");
                }
                else if (item.IsChanged)
                {
                    saveCount++;

                    // Copies the stored item so its Id is kept for the update, then replaces the
                    // page and the compressed image.
                    var newTnoteItem = tnoteItem.MapSingle<TnoteItem, TnoteItem>();
                    newTnoteItem.Page = item.Page;
                    newTnoteItem.Image = GZipUtils.Compress(item.Image);
                    _tnoteItemRepository.Update(newTnoteItem);

                    _logService.Save("cs2002", "tnote_item", SaveLogKind.Update,
                        userId: dto.UserId, where: $"AND id = {tnoteItem.Id}");
                }
            }

            return saveCount;
        }

        /// <summary>
        /// Used when the tnote has no items yet. Every submitted page is saved at its own page
        /// number in one SaveAll call with one log entry. For example, pages 1, 2, 3 for tnote 7
        /// are logged with "AND tnote_id = 7 AND page IN (1,2,3)".
        /// </summary>
        private int SaveTnoteItems(long tnoteId, SaveTnoteDto dto)
        {
            var tnoteItems = dto.Data.Select(d => new TnoteItem
            {
                TnoteId = tnoteId,
                Page = d.Page,
                Image = GZipUtils.Compress(d.Image)

            }).ToList();

            _tnoteItemRepository.SaveAll(tnoteItems);

            var where = $"AND tnote_id = {tnoteId} AND page IN ({string .Join(",",tnoteItems.Select(i=> i.Page))})";
            _logService.Save("cs2002", "tnote_item", SaveLogKind.Insert,
                userId: dto.UserId, where: where);

            return tnoteItems.Count;
        }

        private void DeleteTnoteItems(System.Collections.Generic.List<TnoteItem> tnoteItems, SaveTnoteDto dto)
        {
            // DefaultIfEmpty makes the maximum 0 when no pages are submitted, so every stored page
            // is then deleted. With pages 1–5 stored and a highest submitted page of 3, pages 4
            // and 5 go.
            var maxPage = dto.Data.Select(d => d.Page).DefaultIfEmpty().Max();
            var deleteKeys = tnoteItems.Where(i => i.Page > maxPage).Select(x => x.Id);

            if (deleteKeys.Any())
            {
                _logService.Save("cs2002", "tnote_item", SaveLogKind.Delete,
                    userId: dto.UserId, where: $"AND id IN ({string.Join(",",deleteKeys)})");
                _tnoteItemRepository.Delete(deleteKeys);
            }
        }

        public SaveTnoteResult SaveTnote(SaveTnoteDto dto)
        {
            bool isInsert = false;
            // An existing header is still passed to Update and logged even though none of its
            // fields are changed here.
            var tnote = _tnoteRepository.Find(dto.ChartNo, dto.Ymd, dto.Kind, dto.UserId);

            if (tnote is null)
            {
                isInsert = true;
                tnote = new Tnote
                {
                    Ymd = dto.Ymd,
                    Chart = dto.ChartNo,
                    Kind = dto.Kind,
                    UserId = dto.UserId
                };
            }

            if (isInsert)
            {
                tnote.Id = _tnoteRepository.Save(tnote);
                _logService.Save("cs2002", "tnote", SaveLogKind.Insert,
                    userId: dto.UserId, where: $"AND id = {tnote.Id}");
            }
            else
            {
                _tnoteRepository.Update(tnote);
                _logService.Save("cs2002", "tnote", SaveLogKind.Update,
                    userId: dto.UserId, where: $"AND id = {tnote.Id}");
            }

            // The item list is loaded once, before any item writes. It decides between merge and
            // fresh insert and is reused as-is by DeleteTnoteItems.
            var tnoteItems = _tnoteItemRepository.FindByTnoteId(tnote.Id).ToList();
            int saveCount;
            if (tnoteItems.Count > 0)
            {
                saveCount = UpdateTnoteItems(tnote.Id, dto, tnoteItems);
            }
            else
            {
                saveCount = SaveTnoteItems(tnote.Id, dto);
            }

            // Runs on both paths. After a fresh insert the list is empty, so nothing is deleted.
            DeleteTnoteItems(tnoteItems, dto);

            // The result always reports success. SaveCount counts the inserted and updated pages
            // but not the deleted ones.
            return new SaveTnoteResult
            {
                Message ="Success",
                SaveCount = saveCount,
                Success = true     
            };
        }
    }
}
