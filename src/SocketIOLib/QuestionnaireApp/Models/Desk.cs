/*
 * Request and result shapes for mobile reception: doctor list, patient lookup, eligibility check,
 * reception, consent and health-checkup lookup. The only logic is DeskReasonState.ToSayuString,
 * which joins the chosen visit reasons into one comma-separated string. Two results derive from
 * List<T>, so each result is the collection itself rather than an object that holds one.
 */
using System.Collections.Generic;

namespace SocketIOLib.QuestionnaireApp.Models
{
    // 모바일 접수 (ClickDesk): 진료실
    public class GetMobileDoctorInfoDto
    {
    }

    /// <summary>
    /// The only constructor takes a sequence, so every instance is built by copying a given set of
    /// doctors.
    /// </summary>
    public class GetMobileDoctorInfoResult : List<DoctorState>
    {
        public GetMobileDoctorInfoResult(IEnumerable<DoctorState> doctors) : base(doctors)
        {
        }
    }

    public class DoctorState
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string JinchalName { get; set; }
        public string KwamokName { get; set; }
        public int WaitingPatientsCount { get; set; }
        public string Gumjin { get; set; }
    }

    // 환자 조회 (전화번호 / QR / 주민번호)
    public class GetMobilePatientInfoDto
    {
        /// <summary>
        /// All lookup fields are optional strings. Any combination can be set, and none is checked
        /// here.
        /// </summary>
        public string PhoneNumber { get; set; }
        public string QrCode { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
    }

    public class GetMobilePatientInfoResult : List<PatientState>
    {
        /// <summary>
        /// Unlike the doctor result, this type has a parameterless constructor, so an empty result
        /// can be created directly.
        /// </summary>
        public GetMobilePatientInfoResult()
        {
        }

        public GetMobilePatientInfoResult(IEnumerable<PatientState> patients) : base(patients)
        {
        }
    }

    public class PatientState
    {
        public int WjAuto { get; set; }
        public string Chart { get; set; }
        public string Suname { get; set; }
        public string Birthday { get; set; }
        public string Sex { get; set; }
        public string Jumin { get; set; }
        public string PDoctorCode { get; set; }
    }

    // 자격 확인
    public class GetMobilePatientCertDto
    {
        public string Chart { get; set; }
        public string Jinchal { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
    }

    public class GetMobilePatientCertResult
    {
    }

    // 접수
    public class ReceiveMobilePatientDto
    {
        /// <summary>
        /// Reception combines three nested states; a null state is not rejected here.
        /// </summary>
        public DeskPatientState PatientState { get; set; }
        public DeskDoctorState DoctorState { get; set; }
        public DeskReasonState ReasonState { get; set; }
        public bool IsQRScanned { get; set; }
    }

    public class ReceiveMobilePatientResult
    {
        public bool IsConsented { get; set; }
    }

    public class DeskPatientState
    {
        public string Chart { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
        public string PhoneNumber { get; set; }
        public string PostalCode { get; set; }
        public string Address { get; set; }
        public string AddressDetail { get; set; }
    }

    public class DeskDoctorState
    {
        public string Code { get; set; }
    }

    // 내원 사유: 선택한 항목과 기타 내용을 접수 사유(jd_sayu) 문자열로 만든다.
    public class DeskReasonState
    {
        public bool Treatment { get; set; }
        public bool Checkup { get; set; }
        public bool Vaccination { get; set; }
        public bool Document { get; set; }
        public string Etc { get; set; }

        /// <summary>
        /// Builds the reason string in a fixed order: Treatment, Checkup, Vaccination, Document,
        /// then the trimmed Etc. Example: Treatment and Document true with Etc " flu " gives "진료,
        /// 서류발급, flu". A whitespace-only Etc is skipped, and if every flag is false and Etc is
        /// blank the result is an empty string.
        /// </summary>
        public string ToSayuString()
        {
            var reasons = new List<string>();
            if (Treatment) reasons.Add("진료");
            if (Checkup) reasons.Add("건강검진");
            if (Vaccination) reasons.Add("예방접종");
            if (Document) reasons.Add("서류발급");
            if (!string.IsNullOrWhiteSpace(Etc)) reasons.Add(Etc.Trim());
            return string.Join(", ", reasons);
        }
    }

    // 개인정보 동의
    public class CheckMobilePatientConsentDto
    {
        public string DoctorCode { get; set; }
        public string Jumin { get; set; }
    }

    public class CheckMobilePatientConsentResult
    {
        public bool IsConsented { get; set; }
    }

    public class SaveMobilePatientConsentDto
    {
        public string DoctorCode { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
        /// <summary>
        /// The signature image travels as raw bytes; no size or format is checked here.
        /// </summary>
        public byte[] SignImageBuffer { get; set; }
        public bool Private { get; set; }
        public bool Marketing { get; set; }
    }

    public class SaveMobilePatientConsentResult
    {
        public bool IsConsented { get; set; }
    }

    // 건강검진 대상 조회
    public class FetchHealthCheckUpListDto
    {
        public string DoctorCode { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
    }

    public class FetchHealthCheckUpListResult
    {
        /// <summary>
        /// Null until assigned, so an empty checkup list and a missing one are different values.
        /// </summary>
        public List<Gumjin> GumjinList { get; set; }
    }

    public class Gumjin
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
