/*
 * Calls the insurance service's checkup endpoint and returns the checkup target patterns found for
 * an examinee on a given day.
 */
using cspCareSupply;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace cspEMRJupsu
{
    public class CheckExamArgs
    {
        public string Jinchal { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
        public string Ymd { get; set; }
    }

    /// <summary> 건강검진 대상 조회 결과 </summary>
    public class CheckExamResult
    {
        /// <summary>
        /// Starting with empty containers means a reply that leaves these out, or sends them as
        /// null, still gives an empty GumjinRows list.
        /// </summary>
        public GumjinDataList GumjinDataList { get; set; } = new GumjinDataList();
    }

    public class GumjinDataList
    {
        public List<GumjinRow> GumjinRows { get; set; } = new List<GumjinRow>();
    }

    public class GumjinRow
    {
        public string HcTargetPatternCode { get; set; }
        public string HcTargetPatternName { get; set; }
    }

    public static class HsApi
    {
        /// <summary> 건강검진 대상 조회. 실패 시 예외(errorMessage). </summary>
        public static Task<CheckExamResult> FetchCheckExam(CheckExamArgs args)
        {
            // Not awaited here. A failure reply surfaces as an exception with the service's
            // errorMessage when the returned task is awaited.
            return NhisClient.PostOrThrowAsync<CheckExamResult>("/checkup", new { jumin = args.Jumin, suname = args.Suname, ymd = args.Ymd });
        }
    }
}
