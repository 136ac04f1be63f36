/*
 * Request and result shapes for prescription history. The request adds Saup, Weib and a set of
 * flags to the chart-period fields. Each Prescription groups header rows, diagnoses, notes and
 * orders, and the result list is written as a JSON array.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 처방 내역
    public class GetPrescriptionsDto : ChartPeriodDto
    {
        public string Saup { get; set; }
        public int Weib { get; set; }
        /// <summary>
        /// Condition holds two flags and Order holds five more; all are false when absent from the
        /// request.
        /// </summary>
        public PrescriptionCondition Condition { get; set; }
    }

    public class PrescriptionCondition
    {
        public bool Dis { get; set; }
        public bool Note { get; set; }
        public OrdersOptions Order { get; set; }
    }

    public class OrdersOptions
    {
        public bool Oral { get; set; }
        public bool Inject { get; set; }
        public bool Exam { get; set; }
        public bool Radiation { get; set; }
        public bool Treat { get; set; }
    }

    public class GetPrescriptionsResult : List<Prescription>
    {
        public GetPrescriptionsResult(IEnumerable<Prescription> items) : base(items)
        {
        }
    }

    public class Prescription
    {
        public string Id { get; set; }
        public bool IsHanbang { get; set; }
        public List<ContentInfo> Headers { get; set; }
        public List<RxDiagnosis> Diagnosises { get; set; }
        public List<RxMedicalNote> MedicalNotes { get; set; }
        public List<RxOrder> Orders { get; set; }
    }

    public class RxDiagnosis
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class RxMedicalNote
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class RxOrder
    {
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// DailyDose is a double, while Frequency and Day are ints.
        /// </summary>
        public double DailyDose { get; set; }
        public int Frequency { get; set; }
        public int Day { get; set; }
        public string Yongbup { get; set; }
        /// <summary>
        /// OrderType has no explicit values, so it is sent as 0 to 3 in declaration order;
        /// inserting or reordering members changes those numbers.
        /// </summary>
        public OrderType OrderType { get; set; }
        public string Chim { get; set; }
        public string Hyul1 { get; set; }
        public string Hyul2 { get; set; }
        public string Hyul3 { get; set; }
    }

    public enum OrderType
    {
        RX,
        PackageRx,
        PackageInjection,
        ChargeComment
    }
}
