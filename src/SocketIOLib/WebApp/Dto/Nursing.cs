/*
 * Request and result shapes for nursing records, I/O sheets and insulin entries. Requests reuse
 * ChartPeriodDto for chart number, date range and paging. Results are List subclasses and are
 * therefore written as JSON arrays. I/O sheet amounts and counts are all strings, so nothing here
 * sums or converts them.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 간호 기록
    public class GetNursingRecordsDto : ChartPeriodDto
    {
        /// <summary>
        /// Same search-word list shape as the progress-note request.
        /// </summary>
        public List<string> SearchWords { get; set; }
    }

    public class GetNursingRecordsResult : List<NursingRecord>
    {
        /// <summary>
        /// Built from an existing sequence, whose items are copied into the list.
        /// </summary>
        public GetNursingRecordsResult(IEnumerable<NursingRecord> items) : base(items)
        {
        }
    }

    public class NursingRecord
    {
        public string Id { get; set; }
        public string WriteDateFullText { get; set; }
        public string NurseName { get; set; }
        public List<NursingDetail> Details { get; set; }
    }

    public class NursingDetail
    {
        public string Title { get; set; }
        public string Detail { get; set; }
    }

    // I/O 시트
    public class GetIOSheetsDto : ChartPeriodDto
    {
    }

    public class GetIOSheetsResult : List<IOSheet>
    {
        public GetIOSheetsResult(IEnumerable<IOSheet> items) : base(items)
        {
        }
    }

    /// <summary>
    /// One row per sheet entry, split into intake and outputs; date, time and Shift are kept as
    /// given text.
    /// </summary>
    public class IOSheet
    {
        public string Id { get; set; }
        public string ShortDateText { get; set; }
        public string TimeText { get; set; }
        public string Shift { get; set; }
        public string Writer { get; set; }
        public IntakeInfo Intake { get; set; }
        public OutputsInfo Outputs { get; set; }
    }

    /// <summary>
    /// Four intake kinds, each with its own fields: Diet has Kind, G and Kcal, while Water has only
    /// Cc.
    /// </summary>
    public class IntakeInfo
    {
        public DietInfo Diet { get; set; }
        public EtcInfo Etc { get; set; }
        public WaterInfo Water { get; set; }
        public FluidInfo Fluid { get; set; }
    }

    public class DietInfo
    {
        public string Kind { get; set; }
        public string G { get; set; }
        public string Kcal { get; set; }
    }

    public class EtcInfo
    {
        public string Content { get; set; }
        public string Cc { get; set; }
        public string Kcal { get; set; }
    }

    public class WaterInfo
    {
        public string Cc { get; set; }
    }

    public class FluidInfo
    {
        public string Kind { get; set; }
        public string Cc { get; set; }
        public string Kcal { get; set; }
    }

    /// <summary>
    /// Vomit and Etc are single strings, while stool and urine each carry a Frequency and a Cc
    /// string.
    /// </summary>
    public class OutputsInfo
    {
        public string Vomit { get; set; }
        public StoolInfo Stool { get; set; }
        public UrineInfo Urine { get; set; }
        public string Etc { get; set; }
    }

    public class StoolInfo
    {
        public string Frequency { get; set; }
        public string Cc { get; set; }
    }

    public class UrineInfo
    {
        public string Frequency { get; set; }
        public string Cc { get; set; }
    }

    // 인슐린
    public class GetInsulinsDto : ChartPeriodDto
    {
    }

    public class GetInsulinsResult : List<Insulin>
    {
        public GetInsulinsResult(IEnumerable<Insulin> items) : base(items)
        {
        }
    }

    /// <summary>
    /// Each insulin entry groups its detail rows under one date text and manager name.
    /// </summary>
    public class Insulin
    {
        public string Id { get; set; }
        public string WriteDateShortText { get; set; }
        public string ManagerName { get; set; }
        public List<InsulinDetail> Details { get; set; }
    }

    public class InsulinDetail
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Part { get; set; }
        public string TimeText { get; set; }
        /// <summary>
        /// Volume, Blood and Urine are strings, so units and empty values pass through unchanged.
        /// </summary>
        public string Volume { get; set; }
        public string Blood { get; set; }
        public string Urine { get; set; }
        public string Memo { get; set; }
    }
}
