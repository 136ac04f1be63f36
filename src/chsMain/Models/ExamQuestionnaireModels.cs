/*
 * Holds one class per questionnaire table, with one row per examinee; ExamDb reads it with
 * FindByEiAuto and writes it with Upsert. Every class carries [Table] and an Eiauto property whose
 * [Column] is the key column. Every answer is a string column named with the table's own prefix.
 * Adding a property with [Column] adds it to Upsert's column list at once, so the column must
 * exist in the table. A property without [Column] is ignored by Upsert.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace chsMain.Models
{
    /// <summary>우울증 평가 (exam_depression). elratiaMain.Models.ExamDepressionModel 이 상속한다.</summary>
    [Table("exam_depression")]
    public class ExamDepressionModel
    {
        /// <summary>
        /// This column is the key both for lookups and for the duplicate-key update in Upsert, and
        /// the property name Eiauto is fixed in ExamDb.FindByEiAuto.
        /// </summary>
        [Column("dp_eiauto")] public int Eiauto { get; set; }
        /// <summary>
        /// Answers are strings. An unanswered item is null in the model but is still part of every
        /// Upsert.
        /// </summary>
        [Column("dp_item1")] public string Item1 { get; set; }
        [Column("dp_item2")] public string Item2 { get; set; }
        [Column("dp_item3")] public string Item3 { get; set; }
        [Column("dp_item4")] public string Item4 { get; set; }
        [Column("dp_item5")] public string Item5 { get; set; }
        [Column("dp_item6")] public string Item6 { get; set; }
        [Column("dp_item7")] public string Item7 { get; set; }
        [Column("dp_item8")] public string Item8 { get; set; }
        [Column("dp_item9")] public string Item9 { get; set; }
    }

    /// <summary>인지기능 평가 (exam_coglmp). elratiaMain.Models.ExamCoglmpModel 이 상속한다.</summary>
    [Table("exam_coglmp")]
    public class ExamCoglmpModel
    {
        [Column("cg_eiauto")] public int Eiauto { get; set; }
        [Column("cg_item1")] public string Item1 { get; set; }
        [Column("cg_item2")] public string Item2 { get; set; }
        [Column("cg_item3")] public string Item3 { get; set; }
        [Column("cg_item4")] public string Item4 { get; set; }
        [Column("cg_item5")] public string Item5 { get; set; }
        [Column("cg_item6")] public string Item6 { get; set; }
        [Column("cg_item7")] public string Item7 { get; set; }
        [Column("cg_item8")] public string Item8 { get; set; }
        [Column("cg_item9")] public string Item9 { get; set; }
        [Column("cg_item10")] public string Item10 { get; set; }
        [Column("cg_item11")] public string Item11 { get; set; }
        [Column("cg_item12")] public string Item12 { get; set; }
        [Column("cg_item13")] public string Item13 { get; set; }
        [Column("cg_item14")] public string Item14 { get; set; }
        /// <summary>
        /// There are fifteen item columns, and Upsert's column list includes each one, so
        /// exam_coglmp must have all of them.
        /// </summary>
        [Column("cg_item15")] public string Item15 { get; set; }
    }

    /// <summary>생활습관 - 흡연 (exam_smoking)</summary>
    [Table("exam_smoking")]
    public class ExamSmokingModel
    {
        [Column("sm_eiauto")] public int Eiauto { get; set; }
        [Column("sm_item1")] public string Item1 { get; set; }
        [Column("sm_item2")] public string Item2 { get; set; }
        [Column("sm_item3")] public string Item3 { get; set; }
        [Column("sm_item4")] public string Item4 { get; set; }
        [Column("sm_item5")] public string Item5 { get; set; }
        [Column("sm_item6")] public string Item6 { get; set; }
        [Column("sm_item7")] public string Item7 { get; set; }
        [Column("sm_item8")] public string Item8 { get; set; }
    }

    /// <summary>생활습관 - 음주 (exam_alcohol)</summary>
    [Table("exam_alcohol")]
    public class ExamAlcoholModel
    {
        [Column("al_eiauto")] public int Eiauto { get; set; }
        [Column("al_item1")] public string Item1 { get; set; }
        [Column("al_item2_1")] public string Item2_1 { get; set; }
        [Column("al_item2_2")] public string Item2_2 { get; set; }
        [Column("al_item3")] public string Item3 { get; set; }
        [Column("al_item4")] public string Item4 { get; set; }
        [Column("al_item5")] public string Item5 { get; set; }
        [Column("al_item6")] public string Item6 { get; set; }
        [Column("al_item7")] public string Item7 { get; set; }
        [Column("al_item8")] public string Item8 { get; set; }
        [Column("al_item9")] public string Item9 { get; set; }
        [Column("al_item10")] public string Item10 { get; set; }
    }

    /// <summary>생활습관 - 운동 (exam_exercise)</summary>
    [Table("exam_exercise")]
    public class ExamExerciseModel
    {
        [Column("ex_eiauto")] public int Eiauto { get; set; }
        /// <summary>
        /// Items 1 and 3 each take eight columns: two answers (_1 and _4), each followed by a day
        /// column and a Time/Min pair. Item 2 has one answer with a day column and a Time/Min pair.
        /// </summary>
        [Column("ex_item1_1")] public string Item1_1 { get; set; }
        [Column("ex_item1_2day")] public string Item1_2Day { get; set; }
        [Column("ex_item1_3time")] public string Item1_3Time { get; set; }
        [Column("ex_item1_3min")] public string Item1_3Min { get; set; }
        [Column("ex_item1_4")] public string Item1_4 { get; set; }
        [Column("ex_item1_5day")] public string Item1_5Day { get; set; }
        [Column("ex_item1_6time")] public string Item1_6Time { get; set; }
        [Column("ex_item1_6min")] public string Item1_6Min { get; set; }
        [Column("ex_item2_1")] public string Item2_1 { get; set; }
        [Column("ex_item2_2day")] public string Item2_2Day { get; set; }
        [Column("ex_item2_3time")] public string Item2_3Time { get; set; }
        [Column("ex_item2_3min")] public string Item2_3Min { get; set; }
        [Column("ex_item3_1")] public string Item3_1 { get; set; }
        [Column("ex_item3_2day")] public string Item3_2Day { get; set; }
        [Column("ex_item3_3time")] public string Item3_3Time { get; set; }
        [Column("ex_item3_3min")] public string Item3_3Min { get; set; }
        [Column("ex_item3_4")] public string Item3_4 { get; set; }
        [Column("ex_item3_5day")] public string Item3_5Day { get; set; }
        [Column("ex_item3_6time")] public string Item3_6Time { get; set; }
        [Column("ex_item3_6min")] public string Item3_6Min { get; set; }
        /// <summary>
        /// Item 4 has only a Time/Min pair, with no answer or day column.
        /// </summary>
        [Column("ex_item4_1time")] public string Item4_1Time { get; set; }
        [Column("ex_item4_1min")] public string Item4_1Min { get; set; }
        /// <summary>
        /// Items 5 to 12 are single answer columns.
        /// </summary>
        [Column("ex_item5")] public string Item5 { get; set; }
        [Column("ex_item6")] public string Item6 { get; set; }
        [Column("ex_item7")] public string Item7 { get; set; }
        [Column("ex_item8")] public string Item8 { get; set; }
        [Column("ex_item9")] public string Item9 { get; set; }
        [Column("ex_item10")] public string Item10 { get; set; }
        [Column("ex_item11")] public string Item11 { get; set; }
        [Column("ex_item12")] public string Item12 { get; set; }
    }

    /// <summary>생활습관 - 영양 (exam_nutrition)</summary>
    [Table("exam_nutrition")]
    public class ExamNutritionModel
    {
        /// <summary>
        /// On a duplicate key, Upsert updates nt_eiauto and all eleven item columns together.
        /// </summary>
        [Column("nt_eiauto")] public int Eiauto { get; set; }
        [Column("nt_item1")] public string Item1 { get; set; }
        [Column("nt_item2")] public string Item2 { get; set; }
        [Column("nt_item3")] public string Item3 { get; set; }
        [Column("nt_item4")] public string Item4 { get; set; }
        [Column("nt_item5")] public string Item5 { get; set; }
        [Column("nt_item6")] public string Item6 { get; set; }
        [Column("nt_item7")] public string Item7 { get; set; }
        [Column("nt_item8")] public string Item8 { get; set; }
        [Column("nt_item9")] public string Item9 { get; set; }
        [Column("nt_item10")] public string Item10 { get; set; }
        [Column("nt_item11")] public string Item11 { get; set; }
    }

    /// <summary>생활습관 - 비만 (exam_overweight)</summary>
    [Table("exam_overweight")]
    public class ExamOverWeightModel
    {
        [Column("ow_eiauto")] public int Eiauto { get; set; }
        [Column("ow_item1")] public string Item1 { get; set; }
        [Column("ow_item2")] public string Item2 { get; set; }
        [Column("ow_item3")] public string Item3 { get; set; }
    }
}
