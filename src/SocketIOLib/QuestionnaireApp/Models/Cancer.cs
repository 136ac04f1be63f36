/*
 * Data shapes for saving and loading a cancer-screening questionnaire. SaveCancerDto and
 * GetCancerResult carry the same N1–N15 answers. The save request adds the EiAuto key, which
 * GetCancerDto sends alone to load the answers back. N1–N10 are nested answer classes and N11–N15
 * are plain strings. The ICancer... types are concrete classes, not interfaces, so they can be
 * instantiated and hold values.
 */
namespace SocketIOLib.QuestionnaireApp.Models
{
    // 암검진 문진표 (저장 / 불러오기); 값은 문진표 모델의 Sel... 항목과 같은 문자열
    public class SaveCancerDto
    {
        /// <summary>
        /// EiAuto is a plain int, so an unset key reads as 0 and cannot be told apart from 0.
        /// </summary>
        public int EiAuto { get; set; }
        public ICancerN1 N1 { get; set; }
        public ICancerN2 N2 { get; set; }
        public ICancerN3 N3 { get; set; }
        public ICancerN4 N4 { get; set; }
        public ICancerN5 N5 { get; set; }
        public ICancerN6 N6 { get; set; }
        public ICancerN7 N7 { get; set; }
        public ICancerN8 N8 { get; set; }
        public ICancerN9 N9 { get; set; }
        public ICancerN10 N10 { get; set; }
        public string N11 { get; set; }
        public string N12 { get; set; }
        public string N13 { get; set; }
        public string N14 { get; set; }
        public string N15 { get; set; }
    }

    public class GetCancerDto
    {
        public int EiAuto { get; set; }
    }

    public class GetCancerResult
    {
        /// <summary>
        /// Mirrors SaveCancerDto without EiAuto; a field added to only one of them has no
        /// counterpart in the other.
        /// </summary>
        public ICancerN1 N1 { get; set; }
        public ICancerN2 N2 { get; set; }
        public ICancerN3 N3 { get; set; }
        public ICancerN4 N4 { get; set; }
        public ICancerN5 N5 { get; set; }
        public ICancerN6 N6 { get; set; }
        public ICancerN7 N7 { get; set; }
        public ICancerN8 N8 { get; set; }
        public ICancerN9 N9 { get; set; }
        public ICancerN10 N10 { get; set; }
        public string N11 { get; set; }
        public string N12 { get; set; }
        public string N13 { get; set; }
        public string N14 { get; set; }
        public string N15 { get; set; }
    }

    public class ICancerN1
    {
        public string Has { get; set; }
        public string Symptom { get; set; }
    }

    public class ICancerN2
    {
        public string Has { get; set; }
        /// <summary>
        /// Kg is int?, so an unanswered weight can stay null instead of reading as 0.
        /// </summary>
        public int? Kg { get; set; }
    }

    // 암 가족력
    public class ICancerN3
    {
        /// <summary>
        /// Each cancer kind has its own ICancerHasFamily, with Has plus one string per relative.
        /// </summary>
        public ICancerHasFamily Stomach { get; set; }
        public ICancerHasFamily Breast { get; set; }
        public ICancerHasFamily Colon { get; set; }
        public ICancerHasFamily Liver { get; set; }
        public ICancerHasFamily Cervical { get; set; }
        public ICancerHasFamily Lung { get; set; }
        /// <summary>
        /// Etc uses the subclass so that the extra Kind string travels with the same relative
        /// fields.
        /// </summary>
        public EtcCancerHasFamily Etc { get; set; }
    }

    public class ICancerHasFamily
    {
        public string Has { get; set; }
        public string Self { get; set; }
        public string Parents { get; set; }
        public string Brother { get; set; }
        public string Sister { get; set; }
        public string Children { get; set; }
    }

    /// <summary>
    /// Inherits all six ICancerHasFamily strings and adds Kind.
    /// </summary>
    public class EtcCancerHasFamily : ICancerHasFamily
    {
        public string Kind { get; set; }
    }

    // 검사 경험
    public class ICancerN4
    {
        public string WeJoyung { get; set; }
        public string WeNesigyung { get; set; }
        public string Yubang { get; set; }
        public string DaejangJamhyul { get; set; }
        public string DaejangNesigyung { get; set; }
        public string JagungGyungbu { get; set; }
        public string PyeHyungbuCT { get; set; }
        public string GanChoumpa { get; set; }
    }

    // 위 질환
    public class ICancerN5
    {
        public string Has { get; set; }
        public string Wegueyang { get; set; }
        public string Weyum { get; set; }
        public string Jangsangpi { get; set; }
        public string Weyongjong { get; set; }
        /// <summary>
        /// Etc here is a string, unlike ICancerN3.Etc, which is an object.
        /// </summary>
        public string Etc { get; set; }
    }

    // 대장 질환
    public class ICancerN6
    {
        public string Has { get; set; }
        public string Daejangyongjong { get; set; }
        public string Daejangyeom { get; set; }
        public string Cron { get; set; }
        public string Chijil { get; set; }
        public string Etc { get; set; }
    }

    // 간 질환
    public class ICancerN7
    {
        public string Has { get; set; }
        public string BGanyum { get; set; }
        public string MansungB { get; set; }
        public string MansungC { get; set; }
        public string Gangyungbyun { get; set; }
        public string Etc { get; set; }
    }

    // 폐 질환
    public class ICancerN8
    {
        public string Has { get; set; }
        public string MansungPye { get; set; }
        public string Pyegulhack { get; set; }
        public string Pyegyuljul { get; set; }
        public string GanjilPye { get; set; }
        public string Jinpye { get; set; }
        public string Etc { get; set; }
    }

    // 초경
    public class ICancerN9
    {
        public string Has { get; set; }
        /// <summary>
        /// Age is int?, so null and 0 are distinct, and no range is checked.
        /// </summary>
        public int? Age { get; set; }
    }

    // 폐경
    public class ICancerN10
    {
        /// <summary>
        /// This section uses State where the other sections use Has.
        /// </summary>
        public string State { get; set; }
        public int? Age { get; set; }
    }
}
