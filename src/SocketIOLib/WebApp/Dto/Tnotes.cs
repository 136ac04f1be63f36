/*
 * Save, load, delete and history shapes for tablet notes, addressed by chart number, Ymd, Kind and
 * UserId. Saving sends pages, each with an image and an IsChanged flag; loading returns one
 * TnoteId with its pages; the history lists one entry per note. Save and delete replies report
 * Success and a Message, and a save also reports a count.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 태블릿 노트 저장 (Image 는 base64 이미지)
    public class SaveTnoteDto
    {
        public string ChartNo { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string UserId { get; set; }
        public List<SaveTnoteItem> Data { get; set; }
    }

    public class SaveTnoteItem
    {
        /// <summary>
        /// Page places the item within the note; IsChanged travels per page alongside its image.
        /// </summary>
        public int Page { get; set; }
        public string Image { get; set; }
        public bool IsChanged { get; set; }
    }

    public class SaveTnoteResult
    {
        public bool Success { get; set; }
        public int SaveCount { get; set; }
        public string Message { get; set; }
    }

    // 태블릿 노트 페이지 조회
    public class GetTnoteItemsDto
    {
        public string ChartNo { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string UserId { get; set; }
    }

    public class GetTnoteItemsResult
    {
        /// <summary>
        /// Ids are long here, as in the delete and history shapes.
        /// </summary>
        public long TnoteId { get; set; }
        public string UserId { get; set; }
        public List<TnoteItemDto> Items { get; set; }
    }

    public class TnoteItemDto
    {
        public long Id { get; set; }
        public long TnoteId { get; set; }
        public int Page { get; set; }
        public string Image { get; set; }
    }

    // 태블릿 노트 삭제 (TnoteId 가 0 이면 차트/일자/종류/사용자로 찾는다)
    public class DeleteTnoteDto
    {
        public long TnoteId { get; set; }
        public string ChartNo { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string UserId { get; set; }
    }

    public class DeleteTnoteResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    // 태블릿 노트 이력
    public class GetTnoteHistoriesDto
    {
        public string ChartNo { get; set; }
    }

    public class GetTnoteHistoriesResult
    {
        /// <summary>
        /// Wrapped in an object rather than being a List subclass, so the reply is { histories:
        /// [...] } and not a bare array.
        /// </summary>
        public List<TnoteHistoryDto> Histories { get; set; }
    }

    public class TnoteHistoryDto
    {
        public long TnoteId { get; set; }
        public string Ymd { get; set; }
        public string Kind { get; set; }
        public string UserId { get; set; }
    }
}
