/*
 * Maps exam-database columns to C# properties with [Column] for reception, examinee details,
 * questionnaire status, exam type, orders and general-exam judgements. Only ExamGeneralModel also
 * carries [Table], so it is the only one here that ExamDb can load, because ExamDb's table lookup
 * needs that attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace chsMain.Models
{
    /// <summary>검진 접수 (exam_jupsu)</summary>
    public class ExamJupsuModel
    {
        [Column("ej_auto")] public int Auto { get; set; }
    }

    /// <summary>수검자 인적사항 (exam_injuk)</summary>
    public class ExamInjukModel
    {
        /// <summary>
        /// ei_auto maps to a property named Auto here, unlike the questionnaire models, whose key
        /// property is Eiauto.
        /// </summary>
        [Column("ei_auto")] public int Auto { get; set; }
        [Column("ei_name")] public string Name { get; set; }
        [Column("ei_jindan_target")] public string Jindan_target { get; set; }
        [Column("ei_birth")] public string Birth { get; set; }
        [Column("ei_sex")] public string Sex { get; set; }
    }

    /// <summary>
    /// 문진표 작성 상태 (exam_status). 생활습관 항목은 "1" 이상이면 작성됨.
    /// Auto 는 LEFT JOIN 으로 행이 없을 때 Dapper 가 null 을 돌려주도록 첫 컬럼(es_auto)에 매핑한다.
    /// </summary>
    public class ExamStatusModel
    {
        [Column("es_auto")] public int Auto { get; set; }
        [Column("es_generalqn")] public bool GeneralQn { get; set; }
        [Column("es_cancerqn")] public bool CancerQn { get; set; }
        [Column("es_oralqn")] public bool OralQn { get; set; }
        [Column("es_lifestyleqn")] public bool LifestyleQn { get; set; }
        /// <summary>
        /// These lifestyle columns are strings, not bools like the four flags above, so they keep
        /// the stored value as text.
        /// </summary>
        [Column("es_lifestyle_alcohol")] public string LifestyleAlcohol { get; set; }
        [Column("es_lifestyle_exercise")] public string LifestyleExercise { get; set; }
        [Column("es_lifestyle_nutrition")] public string LifestyleNutrition { get; set; }
        [Column("es_lifestyle_overweight")] public string LifestyleOverweight { get; set; }
        [Column("es_lifestyle_smoking")] public string LifestyleSmoking { get; set; }
    }

    /// <summary>수검자별 검진 유형 (exam_gumjin)</summary>
    public class ExamGumJinModel
    {
        [Column("eg_eiauto")] public int Eiauto { get; set; }
        [Column("eg_yuhyung")] public string Yuhyung { get; set; }
        [Column("eg_noin")] public bool 노인신체기능대상 { get; set; }
        [Column("eg_depression")] public bool 우울증대상 { get; set; }
        [Column("eg_cognitive")] public bool 인지기능대상 { get; set; }
        [Column("eg_lifestyle")] public bool 생활습관평가대상 { get; set; }
    }

    /// <summary>접수별 검진 오더 (exam_gumjinorder)</summary>
    public class ExamGumjinOrderModel
    {
        [Column("go_yuhyung")] public string Yuhyung { get; set; }
    }

    /// <summary>일반검진 판정 (exam_general). 흡연/음주/운동 판정 "2" 는 생활습관 평가 대상.</summary>
    [Table("exam_general")]
    public class ExamGeneralModel
    {
        /// <summary>
        /// ExamDb.FindByEiAuto finds this property by the name Eiauto to build its WHERE clause, so
        /// the name must stay as it is.
        /// </summary>
        [Column("gn_eiauto")] public int Eiauto { get; set; }
        [Column("gn_j_smoking")] public string J_Smoking { get; set; }
        [Column("gn_j_alcohol")] public string J_Alcohol { get; set; }
        [Column("gn_j_exercise")] public string J_Exercise { get; set; }
    }
}
