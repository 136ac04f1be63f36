/*
 * Request and result shapes for the web app's chart queries: first charts, progress notes, labs
 * and consultations. Each request inherits chart number, date range and paging from
 * ChartPeriodDto. Each result is a List subclass, so it is written as a bare JSON array rather
 * than an object. ContentInfo supplies the title/text rows shared by several result types.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 제목 / 내용 한 줄
    public class ContentInfo
    {
        /// <summary>
        /// Title and Text pairs, used as Headers in FirstChart, Lab and both consultation sides,
        /// and as FirstChart Details.
        /// </summary>
        public string Title { get; set; }
        public string Text { get; set; }
    }

    // 초진 차트
    public class GetFirstChartsDto : ChartPeriodDto
    {
        /// <summary>
        /// Weib is an int here, while GetPatientsDto uses the Weib enum; both are numbers on the
        /// wire.
        /// </summary>
        public int Weib { get; set; }
    }

    public class GetFirstChartsResult : List<FirstChart>
    {
        /// <summary>
        /// There is no parameterless constructor, so the result is built from an existing sequence,
        /// whose items are copied into the new list.
        /// </summary>
        public GetFirstChartsResult(IEnumerable<FirstChart> items) : base(items)
        {
        }
    }

    public class FirstChart
    {
        public string Id { get; set; }
        public string WriteDateFullText { get; set; }
        public List<ContentInfo> Headers { get; set; }
        public List<ContentInfo> Details { get; set; }
    }

    // 경과 기록
    public class GetProgressNotesDto : ChartPeriodDto
    {
        /// <summary>
        /// A list of words rather than one string; this type does not decide how they are matched.
        /// </summary>
        public List<string> SearchWords { get; set; }
    }

    public class GetProgressNotesResult : List<ProgressNote>
    {
        public GetProgressNotesResult(IEnumerable<ProgressNote> items) : base(items)
        {
        }
    }

    public class ProgressNote
    {
        public string Id { get; set; }
        public string WriteDateFullText { get; set; }
        public string TypeName { get; set; }
        public string Detail { get; set; }
        public string Writer { get; set; }
        public string DoctorName { get; set; }
    }

    // 검사 결과
    public class GetLabsDto : ChartPeriodDto
    {
        public int Weib { get; set; }
    }

    public class GetLabsResult : List<Lab>
    {
        public GetLabsResult(IEnumerable<Lab> items) : base(items)
        {
        }
    }

    public class Lab
    {
        public string Id { get; set; }
        public List<ContentInfo> Headers { get; set; }
        public string Chamgo { get; set; }
        /// <summary>
        /// Each lab groups its detail rows; values, units and ranges are all strings, and only
        /// UpDown is numeric.
        /// </summary>
        public List<LabDetail> LabDetails { get; set; }
    }

    public class LabDetail
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Myung { get; set; }
        public string Danwi { get; set; }
        public string LabMyung { get; set; }
        public string LabYmd { get; set; }
        public string NormalRange { get; set; }
        public string Value { get; set; }
        public int UpDown { get; set; }
    }

    // 협진
    public class GetConsultationsDto : ChartPeriodDto
    {
    }

    public class GetConsultationsResult : List<Consultation>
    {
        public GetConsultationsResult(IEnumerable<Consultation> items) : base(items)
        {
        }
    }

    public class Consultation
    {
        public string Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// A consultation holds both sides, each with its own header rows and free text.
        /// </summary>
        public ConsultationFrom From { get; set; }
        public ConsultationTo To { get; set; }
    }

    public class ConsultationFrom
    {
        public List<ContentInfo> Headers { get; set; }
        public string Request { get; set; }
    }

    public class ConsultationTo
    {
        public List<ContentInfo> Headers { get; set; }
        public string Response { get; set; }
    }
}
