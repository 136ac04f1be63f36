/*
 * Patient lookup shapes: one patient by chart number, a paged and sorted patient list, and the
 * shared base for chart-period requests. ChartPeriodDto and GetPatientsDto both implement
 * IYmdRange, so code working on that interface sees one StartYmd for both.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 조회 시작일 (열람 기간 제한을 적용할 DTO)
    public interface IYmdRange
    {
        string StartYmd { get; set; }
    }

    // 차트 번호와 기간, 페이지로 조회하는 요청의 공통 항목
    public class ChartPeriodDto : IYmdRange
    {
        public string ChartNo { get; set; }
        public string StartYmd { get; set; }
        public string EndYmd { get; set; }
        /// <summary>
        /// PageStartIndex and Count page the result; EndYmd is not part of IYmdRange, only StartYmd
        /// is.
        /// </summary>
        public int PageStartIndex { get; set; }
        public int Count { get; set; }
    }

    // 환자
    public class Patient
    {
        public string Id { get; set; }
        public string ChartNo { get; set; }
        public string SuName { get; set; }
        public string Sex { get; set; }
        public string Birthday { get; set; }
        public string Jinchal { get; set; }
        public string JinchalName { get; set; }
        public string IbYmd { get; set; }
        public string WardName { get; set; }
        public string YuhyungName { get; set; }
    }

    public class GetPatientDto
    {
        public string ChartNo { get; set; }
    }

    public class GetPatientsDto : IYmdRange
    {
        /// <summary>
        /// Only Ib = 1 is named; an absent Weib deserializes as 0.
        /// </summary>
        public Weib Weib { get; set; }
        public string SearchString { get; set; }
        /// <summary>
        /// An absent sort deserializes as 0, which matches no named member, since the members start
        /// at 1.
        /// </summary>
        public PatientSort Sort { get; set; }
        public string StartYmd { get; set; }
        public int PageStartIndex { get; set; }
        public int Count { get; set; }
    }

    public class GetPatientsResult : List<Patient>
    {
        public GetPatientsResult(IEnumerable<Patient> items) : base(items)
        {
        }
    }

    // 정렬 (값이 없으면 차트번호 순)
    public enum PatientSort
    {
        BedNumber = 1,
        PatientName = 2
    }

    // 외래/입원 구분 (입원만 조회할 때 Ib)
    public enum Weib
    {
        Ib = 1
    }
}
