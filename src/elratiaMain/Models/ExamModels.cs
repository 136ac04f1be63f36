/*
 * Maps health-exam tables to model classes. Two classes reuse chsMain models without adding
 * anything, and ExamCancerQuestionnaireModel maps each column of exam_cancerquestionnaire to a
 * property. Every questionnaire column except cq_eiauto is read as a string, so checkbox and
 * choice answers arrive as text. The Column names, not the property names, are what must match the
 * table.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace elratiaMain.Models
{
    /// <summary>우울증 평가 (exam_depression)</summary>
    public class ExamDepressionModel : chsMain.Models.ExamDepressionModel
    {
    }

    /// <summary>인지기능 평가 (exam_coglmp)</summary>
    public class ExamCoglmpModel : chsMain.Models.ExamCoglmpModel
    {
    }

    /// <summary>암검진 문진표 (exam_cancerquestionnaire)</summary>
    [Table("exam_cancerquestionnaire")]
    public class ExamCancerQuestionnaireModel
    {
        /// <summary>
        /// This is the only numeric property; cq_eiauto is read as an int.
        /// </summary>
        [Column("cq_eiauto")] public int Eiauto { get; set; }
        /// <summary>
        /// Sel1 and Sel2 each pair a choice column with a free-text column.
        /// </summary>
        [Column("cq_sel1")] public string Sel1 { get; set; }
        [Column("cq_sel1text")] public string Sel1Text { get; set; }
        [Column("cq_sel2")] public string Sel2 { get; set; }
        [Column("cq_sel2text")] public string Sel2Text { get; set; }
        /// <summary>
        /// The Sel3 block repeats one pattern for seven groups (GC, BC, CRC, HCC, CC, LC and
        /// Other). Each group has a group column followed by _me, _parents, _bro, _sis and _kids
        /// columns, 42 properties in all. Adding a group means adding all six columns with matching
        /// Column names.
        /// </summary>
        [Column("cq_sel3_gc")] public string Sel3_GC { get; set; }
        [Column("cq_sel3_gc_me")] public string Sel3_GC_Me { get; set; }
        [Column("cq_sel3_gc_parents")] public string Sel3_GC_Parents { get; set; }
        [Column("cq_sel3_gc_bro")] public string Sel3_GC_Bro { get; set; }
        [Column("cq_sel3_gc_sis")] public string Sel3_GC_Sis { get; set; }
        [Column("cq_sel3_gc_kids")] public string Sel3_GC_Kids { get; set; }
        [Column("cq_sel3_bc")] public string Sel3_BC { get; set; }
        [Column("cq_sel3_bc_me")] public string Sel3_BC_Me { get; set; }
        [Column("cq_sel3_bc_parents")] public string Sel3_BC_Parents { get; set; }
        [Column("cq_sel3_bc_bro")] public string Sel3_BC_Bro { get; set; }
        [Column("cq_sel3_bc_sis")] public string Sel3_BC_Sis { get; set; }
        [Column("cq_sel3_bc_kids")] public string Sel3_BC_Kids { get; set; }
        [Column("cq_sel3_crc")] public string Sel3_CRC { get; set; }
        [Column("cq_sel3_crc_me")] public string Sel3_CRC_Me { get; set; }
        [Column("cq_sel3_crc_parents")] public string Sel3_CRC_Parents { get; set; }
        [Column("cq_sel3_crc_bro")] public string Sel3_CRC_Bro { get; set; }
        [Column("cq_sel3_crc_sis")] public string Sel3_CRC_Sis { get; set; }
        [Column("cq_sel3_crc_kids")] public string Sel3_CRC_Kids { get; set; }
        [Column("cq_sel3_hcc")] public string Sel3_HCC { get; set; }
        [Column("cq_sel3_hcc_me")] public string Sel3_HCC_Me { get; set; }
        [Column("cq_sel3_hcc_parents")] public string Sel3_HCC_Parents { get; set; }
        [Column("cq_sel3_hcc_bro")] public string Sel3_HCC_Bro { get; set; }
        [Column("cq_sel3_hcc_sis")] public string Sel3_HCC_Sis { get; set; }
        [Column("cq_sel3_hcc_kids")] public string Sel3_HCC_Kids { get; set; }
        [Column("cq_sel3_cc")] public string Sel3_CC { get; set; }
        [Column("cq_sel3_cc_me")] public string Sel3_CC_Me { get; set; }
        [Column("cq_sel3_cc_parents")] public string Sel3_CC_Parents { get; set; }
        [Column("cq_sel3_cc_bro")] public string Sel3_CC_Bro { get; set; }
        [Column("cq_sel3_cc_sis")] public string Sel3_CC_Sis { get; set; }
        [Column("cq_sel3_cc_kids")] public string Sel3_CC_Kids { get; set; }
        [Column("cq_sel3_lc")] public string Sel3_LC { get; set; }
        [Column("cq_sel3_lc_me")] public string Sel3_LC_Me { get; set; }
        [Column("cq_sel3_lc_parents")] public string Sel3_LC_Parents { get; set; }
        [Column("cq_sel3_lc_bro")] public string Sel3_LC_Bro { get; set; }
        [Column("cq_sel3_lc_sis")] public string Sel3_LC_Sis { get; set; }
        [Column("cq_sel3_lc_kids")] public string Sel3_LC_Kids { get; set; }
        /// <summary>
        /// The Other group alone has an extra Sel3_Otherkind text column after its six.
        /// </summary>
        [Column("cq_sel3_other")] public string Sel3_Other { get; set; }
        [Column("cq_sel3_other_me")] public string Sel3_Other_Me { get; set; }
        [Column("cq_sel3_other_parents")] public string Sel3_Other_Parents { get; set; }
        [Column("cq_sel3_other_bro")] public string Sel3_Other_Bro { get; set; }
        [Column("cq_sel3_other_sis")] public string Sel3_Other_Sis { get; set; }
        [Column("cq_sel3_other_kids")] public string Sel3_Other_Kids { get; set; }
        [Column("cq_sel3_otherkind")] public string Sel3_Otherkind { get; set; }
        /// <summary>
        /// Sel4 is eight numbered columns with no separate group column.
        /// </summary>
        [Column("cq_sel4_1")] public string Sel4_1 { get; set; }
        [Column("cq_sel4_2")] public string Sel4_2 { get; set; }
        [Column("cq_sel4_3")] public string Sel4_3 { get; set; }
        [Column("cq_sel4_4")] public string Sel4_4 { get; set; }
        [Column("cq_sel4_5")] public string Sel4_5 { get; set; }
        [Column("cq_sel4_6")] public string Sel4_6 { get; set; }
        [Column("cq_sel4_7")] public string Sel4_7 { get; set; }
        [Column("cq_sel4_8")] public string Sel4_8 { get; set; }
        /// <summary>
        /// Sel5 to Sel8 each have a group column followed by numbered _chk columns: five each for
        /// Sel5, Sel6 and Sel7, and six for Sel8. Each _chk value is a string, not a bool.
        /// </summary>
        [Column("cq_sel5")] public string Sel5 { get; set; }
        [Column("cq_sel5_1_chk")] public string Sel5_1_Chk { get; set; }
        [Column("cq_sel5_2_chk")] public string Sel5_2_Chk { get; set; }
        [Column("cq_sel5_3_chk")] public string Sel5_3_Chk { get; set; }
        [Column("cq_sel5_4_chk")] public string Sel5_4_Chk { get; set; }
        [Column("cq_sel5_5_chk")] public string Sel5_5_Chk { get; set; }
        [Column("cq_sel6")] public string Sel6 { get; set; }
        [Column("cq_sel6_1_chk")] public string Sel6_1_Chk { get; set; }
        [Column("cq_sel6_2_chk")] public string Sel6_2_Chk { get; set; }
        [Column("cq_sel6_3_chk")] public string Sel6_3_Chk { get; set; }
        [Column("cq_sel6_4_chk")] public string Sel6_4_Chk { get; set; }
        [Column("cq_sel6_5_chk")] public string Sel6_5_Chk { get; set; }
        [Column("cq_sel7")] public string Sel7 { get; set; }
        [Column("cq_sel7_1_chk")] public string Sel7_1_Chk { get; set; }
        [Column("cq_sel7_2_chk")] public string Sel7_2_Chk { get; set; }
        [Column("cq_sel7_3_chk")] public string Sel7_3_Chk { get; set; }
        [Column("cq_sel7_4_chk")] public string Sel7_4_Chk { get; set; }
        [Column("cq_sel7_5_chk")] public string Sel7_5_Chk { get; set; }
        /// <summary>
        /// Sel8 runs to _6_chk, one column more than Sel5 to Sel7.
        /// </summary>
        [Column("cq_sel8")] public string Sel8 { get; set; }
        [Column("cq_sel8_1_chk")] public string Sel8_1_Chk { get; set; }
        [Column("cq_sel8_2_chk")] public string Sel8_2_Chk { get; set; }
        [Column("cq_sel8_3_chk")] public string Sel8_3_Chk { get; set; }
        [Column("cq_sel8_4_chk")] public string Sel8_4_Chk { get; set; }
        [Column("cq_sel8_5_chk")] public string Sel8_5_Chk { get; set; }
        [Column("cq_sel8_6_chk")] public string Sel8_6_Chk { get; set; }
        /// <summary>
        /// Sel9 and Sel10 each pair an answer with an _age column, which is also held as text.
        /// </summary>
        [Column("cq_sel9")] public string Sel9 { get; set; }
        [Column("cq_sel9_age")] public string Sel9_Age { get; set; }
        [Column("cq_sel10")] public string Sel10 { get; set; }
        [Column("cq_sel10_age")] public string Sel10_Age { get; set; }
        /// <summary>
        /// Sel11 to Sel15 are single columns with no companion columns.
        /// </summary>
        [Column("cq_sel11")] public string Sel11 { get; set; }
        [Column("cq_sel12")] public string Sel12 { get; set; }
        [Column("cq_sel13")] public string Sel13 { get; set; }
        [Column("cq_sel14")] public string Sel14 { get; set; }
        /// <summary>
        /// This is the last mapped column; a question added after Sel15 needs both a property and
        /// its Column name.
        /// </summary>
        [Column("cq_sel15")] public string Sel15 { get; set; }
    }
}
