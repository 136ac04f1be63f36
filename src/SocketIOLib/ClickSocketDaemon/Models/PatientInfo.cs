/*
 * Plain data shapes for patient, sign-in, physiotherapy, scan and observation-chart exchanges,
 * with no logic. Request types named Get...Dto sit beside a matching result type, and three of
 * them inherit members from ChartPeriodDto. Observation charts nest many small classes. Apart from
 * the two int fields of GetScanImageDto, every scalar is a string, and no list, dictionary or
 * object property has an initializer.
 */
using System.Collections.Generic;

namespace SocketIOLib.ClickSocketDaemon.Models
{
    // 환자 정보 / 로그인 확인
    public class PatientInfo
    {
        public string Jinchal { get; set; }
        public string JinchalName { get; set; }
    }

    public class CertificationDto
    {
        public string LocalId { get; set; }
        public string Password { get; set; }
    }

    public class Certification
    {
        /// <summary>
        /// Status is free text; this type fixes no set of allowed values.
        /// </summary>
        public string Status { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }

    public class GetBasicExamDto
    {
    }

    public class BasicExam
    {
    }

    // 물리치료 경과
    public class GetPtProgressDto : SocketIOLib.WebApp.Dto.ChartPeriodDto
    {
        /// <summary>
        /// SearchWords adds a list of terms on top of the inherited ChartPeriodDto members, and it
        /// stays null unless assigned.
        /// </summary>
        public List<string> SearchWords { get; set; }
    }

    public class PtProgress
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public string ManagerName { get; set; }
        /// <summary>
        /// The write date is kept as text, not a DateTime, so no date parsing happens in this type.
        /// </summary>
        public string WriteDateFullText { get; set; }
    }

    // 스캔 서식 / 이미지 (Image 는 base64 이미지)
    public class GetScanDto : SocketIOLib.WebApp.Dto.ChartPeriodDto
    {
    }

    public class Scan
    {
        public string Id { get; set; }
        public string WriteDateShortText { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class GetScanImageDto
    {
        public string Id { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// There is no range check, so negative or zero values pass through unchanged.
        /// </summary>
        public int PageStartIndex { get; set; }
        public int Count { get; set; }
    }

    public class ScanImage
    {
        public string Id { get; set; }
        public string Image { get; set; }
    }

    // 관찰 기록지 (nstpr)
    public class GetObservationChartDto : SocketIOLib.WebApp.Dto.ChartPeriodDto
    {
    }

    /// <summary>
    /// Groups per-entry lists and nested sections. None has an initializer, so any of them can be
    /// null and readers must check before use.
    /// </summary>
    public class ObservationChart
    {
        public string Id { get; set; }
        public string ShortDateText { get; set; }
        public string IbTerm { get; set; }
        public List<ObservationVs> VsList { get; set; }
        public List<ObservationBst> BstList { get; set; }
        public List<ObservationInsulin> InsulinList { get; set; }
        public ObservationIntake Intake { get; set; }
        public ObservationOutput Output { get; set; }
        public List<string> FluidList { get; set; }
        public List<string> SideMixedList { get; set; }
        public ObservationFood Food { get; set; }
        public ObservationRespiration Respiration { get; set; }
        public ObservationEkg Ekg { get; set; }
        /// <summary>
        /// Intubation is a free-form string map, so the type does not fix its keys and a missing
        /// key is simply absent.
        /// </summary>
        public Dictionary<string, string> Intubation { get; set; }
        public List<string> FoleyList { get; set; }
        public List<string> EmergencyOrderList { get; set; }
    }

    public class ObservationVs
    {
        /// <summary>
        /// Blood pressure, pulse and the other readings are strings, so units and number formats
        /// pass through unparsed.
        /// </summary>
        public string HighBP { get; set; }
        public string LowBP { get; set; }
        public string Pulse { get; set; }
        public string Respiration { get; set; }
        public string Temperature { get; set; }
        public string MeasurementTime { get; set; }
    }

    public class ObservationBst
    {
        public string Time { get; set; }
        public string Value { get; set; }
    }

    public class ObservationInsulin
    {
        public string Time { get; set; }
        public string Name { get; set; }
        public string Dosage { get; set; }
        public string BloodSugar { get; set; }
    }

    // 섭취량 (D: 낮, E: 저녁, N: 밤)
    public class ObservationIntake
    {
        public IntakeData D { get; set; }
        public IntakeData E { get; set; }
        public IntakeData N { get; set; }
        /// <summary>
        /// TotalIntake is a separate field that is not computed from D, E and N here, so it can
        /// disagree with their sum.
        /// </summary>
        public string TotalIntake { get; set; }
    }

    public class IntakeData
    {
        public string Oral { get; set; }
        public string Parenteral { get; set; }
    }

    // 배설량 (D: 낮, E: 저녁, N: 밤)
    public class ObservationOutput
    {
        /// <summary>
        /// Unlike ObservationIntake, output has no total field.
        /// </summary>
        public OutputData D { get; set; }
        public OutputData E { get; set; }
        public OutputData N { get; set; }
    }

    public class OutputData
    {
        public string Urine { get; set; }
        public StoolData Stool { get; set; }
        public string Drainage { get; set; }
    }

    public class StoolData
    {
        public string Amount { get; set; }
        public string Frequency { get; set; }
    }

    public class ObservationFood
    {
        public FoodData Breakfast { get; set; }
        public FoodData Lunch { get; set; }
        public FoodData Dinner { get; set; }
    }

    public class FoodData
    {
        public string Diet { get; set; }
        public string Volume { get; set; }
        public string Note { get; set; }
    }

    public class ObservationRespiration
    {
        /// <summary>
        /// StartEnd is reused for CPRTime, AV and Oxygen.Amount. Each is a pair of strings, and
        /// nothing checks that Start comes before End.
        /// </summary>
        public StartEnd CPRTime { get; set; }
        public Oxygen Oxygen { get; set; }
        public StartEnd AV { get; set; }
    }

    public class StartEnd
    {
        public string Start { get; set; }
        public string End { get; set; }
    }

    public class Oxygen
    {
        public StartEnd Amount { get; set; }
        /// <summary>
        /// TotalAmount is stored alongside Amount and is not derived from it.
        /// </summary>
        public string TotalAmount { get; set; }
    }

    public class ObservationEkg
    {
        /// <summary>
        /// Ekg keeps its own Start and End strings rather than a StartEnd object, so its shape
        /// differs from the respiration periods.
        /// </summary>
        public string Start { get; set; }
        public string End { get; set; }
        public string Spo2 { get; set; }
    }
}
