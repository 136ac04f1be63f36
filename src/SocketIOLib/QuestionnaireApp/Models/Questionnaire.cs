/*
 * Plain data shapes for the health-checkup questionnaire events that SockIO registers: a save
 * request carrying every section, a load request and its result with the same sections, and the
 * reception-patient list with per-patient questionnaire kinds and status flags. None of these
 * types holds logic. SockIO reads requests into them with Newtonsoft's default settings and writes
 * results with camelCase property names, so renaming a property changes the wire format. Enums
 * have no converter, so they travel as their integer values.
 */
using System.Collections.Generic;

namespace SocketIOLib.QuestionnaireApp.Models
{
    // 일반검진 문진표 (저장 / 불러오기)
    public class SaveQuestionnaireDto
    {
        /// <summary>
        /// The same EiAuto name and int type also appear in GetQuestionnaireDto and
        /// ReceiptionPatient.
        /// </summary>
        public int EiAuto { get; set; }
        public History History { get; set; }
        public Smoking Smoking { get; set; }
        public Drink Drink { get; set; }
        public Activity Activity { get; set; }
        /// <summary>
        /// Here the flag is IsAddExam and AddExam is the section object, whereas in
        /// GetQuestionnaireDto the name AddExam is the bool flag itself.
        /// </summary>
        public bool IsAddExam { get; set; }
        public AddExam AddExam { get; set; }
        public Depression Depression { get; set; }
        public Cognitive Cognitive { get; set; }
    }

    public class SaveQuestionnaireResult
    {
        /// <summary>
        /// Goes back as { result: ... } because acks use camelCase names.
        /// </summary>
        public string Result { get; set; }
    }

    public class GetQuestionnaireDto
    {
        public int EiAuto { get; set; }
        public bool AddExam { get; set; }
    }

    public class GetQuestionnaireResult
    {
        /// <summary>
        /// Same sections as the save request, minus the key and the flag, so a loaded result maps
        /// field by field onto a save.
        /// </summary>
        public History History { get; set; }
        public Smoking Smoking { get; set; }
        public Drink Drink { get; set; }
        public Activity Activity { get; set; }
        public AddExam AddExam { get; set; }
        public Depression Depression { get; set; }
        public Cognitive Cognitive { get; set; }
    }

    // 과거병력 (1~3번)
    public class History
    {
        public HistoryN1 N1 { get; set; }
        public HistoryN2 N2 { get; set; }
        /// <summary>
        /// Sent as the enum's number; None = 0 is what an omitted value deserializes to.
        /// </summary>
        public EHistoryN3 N3 { get; set; }
    }

    public class HistoryN1
    {
        /// <summary>
        /// Each item carries two independent flags, so either can be true without the other.
        /// </summary>
        public HistoryN1Result Stroke { get; set; }
        public HistoryN1Result Angina { get; set; }
        public HistoryN1Result Hypertension { get; set; }
        public HistoryN1Result Diabetes { get; set; }
        public HistoryN1Result Dyslipidemia { get; set; }
        public HistoryN1Result PT { get; set; }
        public HistoryN1Result Others { get; set; }
    }

    public class HistoryN1Result
    {
        public bool Diagnosis { get; set; }
        public bool DrugTherapy { get; set; }
    }

    public class HistoryN2
    {
        /// <summary>
        /// One flag per item, and five items against the seven in HistoryN1.
        /// </summary>
        public bool Stroke { get; set; }
        public bool Angina { get; set; }
        public bool Hypertension { get; set; }
        public bool Diabetes { get; set; }
        public bool Others { get; set; }
    }

    // B형간염 바이러스 보유 여부
    public enum EHistoryN3
    {
        None = 0,
        Yes = 1,
        No = 2,
        Unknown = 3
    }

    // 흡연 (4~6번)
    public class Smoking
    {
        public bool N4 { get; set; }
        /// <summary>
        /// Each yes/no answer is followed by its own detail object, which stays null when the
        /// client omits it.
        /// </summary>
        public SmokingResult N4_1 { get; set; }
        public bool N5 { get; set; }
        public SmokingResult N5_1 { get; set; }
        public bool N6 { get; set; }
        public SmokingN6d1 N6_1 { get; set; }
    }

    public class SmokingResult
    {
        public bool Smoking { get; set; }
        public SmokingTerm Term { get; set; }
    }

    public class SmokingTerm
    {
        public int TotalYears { get; set; }
        public int Cigarettes { get; set; }
        public int QuitYears { get; set; }
    }

    // 최근 한 달 액상형 전자담배 사용 일수
    public enum SmokingN6d1
    {
        /// <summary>
        /// None = 0 stands for an omitted answer; the named values 1 to 5 run from no use to daily
        /// use.
        /// </summary>
        None = 0,
        No = 1,
        Month1To2 = 2,
        Month3To9 = 3,
        Month10To29 = 4,
        Daily = 5
    }

    // 음주 (7번)
    public class Drink
    {
        public DrinkN7 N7 { get; set; }
        public DrinkingKind N7_1 { get; set; }
        public DrinkingKind N7_2 { get; set; }
    }

    public class DrinkN7
    {
        public EDrinkingFreqType Type { get; set; }
        /// <summary>
        /// Nullable, so a missing count stays null instead of becoming 0.
        /// </summary>
        public int? Frequency { get; set; }
    }

    // 음주 주기 (1: 일주일, 2: 한 달, 3: 1년, 4: 술을 마시지 않음)
    public enum EDrinkingFreqType
    {
        None = 0,
        프리퀀시피저블드링크 = 4
    }

    /// <summary>
    /// Used twice in Drink, for N7_1 and N7_2, with the same five drink types.
    /// </summary>
    public class DrinkingKind
    {
        public DrinkingFrequency Soju { get; set; }
        public DrinkingFrequency Beer { get; set; }
        public DrinkingFrequency Wine { get; set; }
        public DrinkingFrequency Makgeolli { get; set; }
        public DrinkingFrequency Liquor { get; set; }
    }

    public class DrinkingFrequency
    {
        /// <summary>
        /// Four nullable unit counts per drink; a unit the client leaves out stays null and is
        /// written back as null.
        /// </summary>
        public int? Cup { get; set; }
        public int? Can { get; set; }
        public int? Bottle { get; set; }
        public int? Cc { get; set; }
    }

    // 신체활동 (8~10번)
    public class Activity
    {
        /// <summary>
        /// N8_1 and N9_1 are each paired with a duration, while N10 stands alone.
        /// </summary>
        public int N8_1 { get; set; }
        public ActivityTerm N8_2 { get; set; }
        public int N9_1 { get; set; }
        public ActivityTerm N9_2 { get; set; }
        public int N10 { get; set; }
    }

    public class ActivityTerm
    {
        /// <summary>
        /// Hours and Minutes are kept apart and never normalized here, so 90 minutes may arrive as
        /// Hours 1 and Minutes 30 or as Minutes 90.
        /// </summary>
        public int Hours { get; set; }
        public int Minutes { get; set; }
    }

    // 노인 추가검사 (11~15번)
    public class AddExam
    {
        public bool N11 { get; set; }
        public bool N12 { get; set; }
        /// <summary>
        /// Question 13 is split into six separate flags.
        /// </summary>
        public bool N13_1 { get; set; }
        public bool N13_2 { get; set; }
        public bool N13_3 { get; set; }
        public bool N13_4 { get; set; }
        public bool N13_5 { get; set; }
        public bool N13_6 { get; set; }
        public bool N14 { get; set; }
        public bool N15 { get; set; }
    }

    // 우울증 (Item1~9 와 같은 이름 규칙)
    public class Depression
    {
        /// <summary>
        /// Answers are strings and are neither parsed nor range-checked here.
        /// </summary>
        public string N1 { get; set; }
        public string N2 { get; set; }
        public string N3 { get; set; }
        public string N4 { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
        public string N9 { get; set; }
    }

    // 인지기능 (Item1~15 와 같은 이름 규칙)
    public class Cognitive
    {
        public string N1 { get; set; }
        public string N2 { get; set; }
        public string N3 { get; set; }
        public string N4 { get; set; }
        public string N5 { get; set; }
        public string N6 { get; set; }
        public string N7 { get; set; }
        public string N8 { get; set; }
        public string N9 { get; set; }
        public string N10 { get; set; }
        public string N11 { get; set; }
        public string N12 { get; set; }
        public string N13 { get; set; }
        public string N14 { get; set; }
        public string N15 { get; set; }
    }

    // 접수 환자 목록
    public class GetReceiptionPatientsDto
    {
    }

    public class ReceiptionPatient
    {
        public string Name { get; set; }
        public string TargetName { get; set; }
        public string Birthday { get; set; }
        public int EiAuto { get; set; }
        public int EjAuto { get; set; }
        /// <summary>
        /// One entry per questionnaire kind the patient has, each with its own received and written
        /// flags.
        /// </summary>
        public List<QuestionnaireKind> Kinds { get; set; }
        public string Sex { get; set; }
        public QuestionnaireDiagnose Diagnose { get; set; }
        /// <summary>
        /// Lifestyle holds five area flags, while Diagnose holds three.
        /// </summary>
        public QuestionnaireStatus Status { get; set; }
    }

    public class QuestionnaireDiagnose
    {
        public bool Smoking { get; set; }
        public bool Drinking { get; set; }
        public bool Exercise { get; set; }
    }

    public class QuestionnaireStatus
    {
        public bool GeneralQn { get; set; }
        public QuestionnaireLifestyle Lifestyle { get; set; }
    }

    public class QuestionnaireLifestyle
    {
        public bool Drinking { get; set; }
        public bool Exercise { get; set; }
        public bool Nutrition { get; set; }
        public bool Overweight { get; set; }
        public bool Smoking { get; set; }
    }

    public class QuestionnaireKind
    {
        public EQuestionnaireKind Kind { get; set; }
        public string Name { get; set; }
        public EQuestionnaireType Type { get; set; }
        public List<string> AddList { get; set; }
        public bool IsReceived { get; set; }
        public string Code { get; set; }
        public bool Written { get; set; }
    }

    public enum EQuestionnaireKind
    {
        /// <summary>
        /// No explicit values, so Standard to Cancer travel as 0 to 3; reordering the members
        /// changes the numbers clients see.
        /// </summary>
        Standard,
        Lifestyle,
        Oral,
        Cancer
    }

    public enum EQuestionnaireType
    {
        /// <summary>
        /// Likewise sent as 0 to 2 in declaration order.
        /// </summary>
        Personal,
        Kid,
        Student
    }
}
