/*
 * Defines the request and result shapes for the vital-sign screens. A period query returns
 * VitalSign entries whose Details are title/value cells, and the day endpoints read, save and
 * delete Vs rows. The result types derive from List, so they serialize as plain arrays and copy
 * the given sequence in their constructors. Vs also reports which of its fields hold text by
 * checking a fixed list of property names through reflection.
 */
using System.Collections.Generic;
using System.Linq;

namespace SocketIOLib.WebApp.Dto
{
    // 바이탈 기록 (기간 조회)
    public class GetVitalSignsDto : ChartPeriodDto
    {
    }

    /// <summary>
    /// The constructor copies the given items into the list, so later changes to the source
    /// sequence do not show here.
    /// </summary>
    public class GetVitalSignsResult : List<VitalSign>
    {
        public GetVitalSignsResult(IEnumerable<VitalSign> items) : base(items)
        {
        }
    }

    public class VitalSign
    {
        public string Id { get; set; }
        public string WriteDateFullText { get; set; }
        public string ManagerName { get; set; }
        public List<VitalSignDetail> Details { get; set; }
    }

    public class VitalSignDetail
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public int SpanCount { get; set; }
    }

    // 당일 바이탈 (조회 / 저장 / 삭제)
    public class GetVssOfDayDto
    {
        public string ChartNo { get; set; }
        public string Ymd { get; set; }
    }

    public class GetVssOfDayResult : List<Vs>
    {
        public GetVssOfDayResult(IEnumerable<Vs> items) : base(items)
        {
        }
    }

    public class SaveVssOfDayDto
    {
        public string ChartNo { get; set; }
        public string Ymd { get; set; }
        public string UserId { get; set; }
        public List<Vs> Vss { get; set; }
    }

    public class SaveVssOfDayResult
    {
        /// <summary>
        /// All four values are set only here and have no setters, so a result cannot change after
        /// construction.
        /// </summary>
        public SaveVssOfDayResult(bool success, int newCount, int updateCount, string message)
        {
            Success = success;
            NewCount = newCount;
            UpdateCount = updateCount;
            Message = message;
        }

        public bool Success { get; }
        public int NewCount { get; }
        public int UpdateCount { get; }
        public string Message { get; }
    }

    public class DeleteVsDto
    {
        public int VsAuto { get; set; }
        public string UserId { get; set; }
        public string Ymd { get; set; }
    }

    public class DeleteVsResult
    {
        public bool Success { get; set; }
    }

    // 바이탈 한 줄 (속성 이름은 DB 모델 cspModels.Cs2002.Vs 와 같다)
    public class Vs
    {
        /// <summary>
        /// The order of this array sets the order of names that both Filled properties return.
        /// Auto, Shift and Bmi are not in it, so they never count as filled. Time and Nurse are
        /// added only by FilledDataFields. nameof ties each entry to a real property, so IsFilled's
        /// lookup by name finds it.
        /// </summary>
        private static readonly string[] MeasurementFields =
        {
            nameof(Hulap1), nameof(Hulap2), nameof(Maekbak), nameof(Hohup), nameof(Cheon), nameof(Glucose),
            nameof(Intake), nameof(Weight), nameof(Height), nameof(Urine), nameof(Stools), nameof(Fluids),
            nameof(Blood), nameof(Aspiration), nameof(Drainage), nameof(Vomitus), nameof(Spo2), nameof(Etc4)
        };

        public long Auto { get; set; }
        public string Time { get; set; }
        public string Nurse { get; set; }
        public string Shift { get; set; }
        public string Hulap1 { get; set; }
        public string Hulap2 { get; set; }
        public string Maekbak { get; set; }
        public string Hohup { get; set; }
        public string Cheon { get; set; }
        public string Glucose { get; set; }
        public string Intake { get; set; }
        public string Weight { get; set; }
        public string Height { get; set; }
        public string Bmi { get; set; }
        public string Urine { get; set; }
        public string Stools { get; set; }
        public string Fluids { get; set; }
        public string Blood { get; set; }
        public string Aspiration { get; set; }
        public string Drainage { get; set; }
        public string Vomitus { get; set; }
        public string Spo2 { get; set; }
        public string Etc4 { get; set; }

        /// <summary>
        /// Treats null and "" the same way, but a time made only of spaces still counts as present.
        /// </summary>
        public bool HasTime => !string.IsNullOrEmpty(Time);

        // 값이 입력된 항목의 속성 이름 (시간, 간호사 포함)
        public IEnumerable<string> FilledDataFields =>
            new[] { nameof(Time), nameof(Nurse) }.Concat(MeasurementFields).Where(IsFilled).ToArray();

        // 값이 입력된 측정 항목의 속성 이름
        public IEnumerable<string> FilledDataFieldsWithoutTimeAndNurse => MeasurementFields.Where(IsFilled).ToArray();

        /// <summary>
        /// Looks the property up by name on Vs and reads it with as string, so only non-empty
        /// strings count, and whitespace counts as filled. Example: with Time "0900", Hulap1 "120",
        /// Spo2 "98" and the rest empty, FilledDataFields gives Time, Hulap1, Spo2 and
        /// FilledDataFieldsWithoutTimeAndNurse gives Hulap1, Spo2. Each access of those properties
        /// reruns the reflection and builds a new array.
        /// </summary>
        private bool IsFilled(string field)
        {
            return !string.IsNullOrEmpty(typeof(Vs).GetProperty(field).GetValue(this) as string);
        }
    }
}
