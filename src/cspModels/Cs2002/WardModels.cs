/*
 * Row classes for ward records, again one per table, where each property's Column attribute names
 * the real column and the property drops the prefix. Unlike the reception models, no string here
 * has an initializer, so unset values are null. The only non-null defaults are Vs.Dc, which starts
 * as "0", and the value-type fields: long keys, the doubles of NsIOSheet, and Nstpr.IbTerm, which
 * is a nullable int. The classes share no code; the only links are repeated names such as Ibymd,
 * Bscode, Jinchal, Yuhyung and Shift.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Cs2002
{
    // 활력징후 (vs)
    public class Vs
    {
        /// <summary>
        /// Each Vs row is one set of readings stamped with Ymd and Time and filed under Saup, Chart
        /// and Ibymd.
        /// </summary>
        [Column("vs_auto")] public long Auto { get; set; }
        [Column("vs_saup")] public string Saup { get; set; }
        [Column("vs_chart")] public string Chart { get; set; }
        [Column("vs_ibymd")] public string Ibymd { get; set; }
        [Column("vs_ymd")] public string Ymd { get; set; }
        [Column("vs_time")] public string Time { get; set; }
        [Column("vs_teymd")] public string Teymd { get; set; }
        /// <summary>
        /// Yuhyung, Bscode and Jinchal share their names with Ich.Yuhyung and the Bsh pair, and
        /// Jinchal also appears in the reception models.
        /// </summary>
        [Column("vs_yuhyung")] public string Yuhyung { get; set; }
        [Column("vs_bscode")] public string Bscode { get; set; }
        [Column("vs_jinchal")] public string Jinchal { get; set; }
        [Column("vs_suname")] public string Suname { get; set; }
        [Column("vs_jumin")] public string Jumin { get; set; }
        [Column("vs_nurse")] public string Nurse { get; set; }
        [Column("vs_weymd")] public string Weymd { get; set; }
        /// <summary>
        /// Every reading is a string, so blank, partial or non-numeric entries are kept as typed.
        /// Code that charts or compares readings must parse each one and decide what to do when
        /// parsing fails.
        /// </summary>
        [Column("vs_hulap1")] public string Hulap1 { get; set; }
        [Column("vs_hulap2")] public string Hulap2 { get; set; }
        [Column("vs_maekbak")] public string Maekbak { get; set; }
        [Column("vs_cheon")] public string Cheon { get; set; }
        [Column("vs_hohup")] public string Hohup { get; set; }
        [Column("vs_weight")] public string Weight { get; set; }
        [Column("vs_height")] public string Height { get; set; }
        /// <summary>
        /// Bmi is stored as its own string next to Weight and Height; nothing in this class
        /// recomputes it when either of them changes.
        /// </summary>
        [Column("vs_bmi")] public string Bmi { get; set; }
        [Column("vs_intake")] public string Intake { get; set; }
        [Column("vs_urine")] public string Urine { get; set; }
        [Column("vs_stools")] public string Stools { get; set; }
        [Column("vs_fluids")] public string Fluids { get; set; }
        [Column("vs_blood")] public string Blood { get; set; }
        [Column("vs_aspiration")] public string Aspiration { get; set; }
        [Column("vs_drainage")] public string Drainage { get; set; }
        [Column("vs_vomitus")] public string Vomitus { get; set; }
        [Column("vs_username")] public string Username { get; set; }
        [Column("vs_glucose")] public string Glucose { get; set; }
        [Column("vs_spo2")] public string Spo2 { get; set; }
        [Column("vs_etc1")] public string Etc1 { get; set; }
        [Column("vs_etc2")] public string Etc2 { get; set; }
        [Column("vs_etc3")] public string Etc3 { get; set; }
        [Column("vs_etc4")] public string Etc4 { get; set; }
        [Column("vs_etc5")] public string Etc5 { get; set; }
        /// <summary>
        /// Dc starts as "0". The audit fields come in parallel sets by prefix: Insign and Incert;
        /// Update, Upuser, Upsign and Upcert; and Dc, Dcdate, Dcuser, Dcsign and Dccert.
        /// </summary>
        [Column("vs_dc")] public string Dc { get; set; } = "0";
        [Column("vs_update")] public string Update { get; set; }
        [Column("vs_dcdate")] public string Dcdate { get; set; }
        [Column("vs_upuser")] public string Upuser { get; set; }
        [Column("vs_dcuser")] public string Dcuser { get; set; }
        [Column("vs_insign")] public string Insign { get; set; }
        [Column("vs_upsign")] public string Upsign { get; set; }
        [Column("vs_dcsign")] public string Dcsign { get; set; }
        [Column("vs_incert")] public string Incert { get; set; }
        [Column("vs_upcert")] public string Upcert { get; set; }
        [Column("vs_dccert")] public string Dccert { get; set; }
        [Column("vs_etc6")] public string Etc6 { get; set; }
        [Column("vs_etc7")] public string Etc7 { get; set; }
        [Column("vs_etc8")] public string Etc8 { get; set; }
        [Column("vs_etc9")] public string Etc9 { get; set; }
        [Column("vs_etc10")] public string Etc10 { get; set; }
        /// <summary>
        /// Shift also appears on NsIOSheet, the only other class here with that property.
        /// </summary>
        [Column("vs_shift")] public string Shift { get; set; }
    }

    // 관찰기록지 (nstpr)
    public class Nstpr
    {
        /// <summary>
        /// The Nstpr columns carry the ntpr_ prefix rather than nstpr_, so SQL written by hand
        /// against this row must use the ntpr_ names.
        /// </summary>
        [Column("ntpr_auto")] public long Auto { get; set; }
        [Column("ntpr_ymd")] public string Ymd { get; set; }
        /// <summary>
        /// One row covers one Ymd. IbTerm is the only nullable int in this file, so an unset value
        /// reads back as null rather than 0.
        /// </summary>
        [Column("ntpr_ibterm")] public int? IbTerm { get; set; }
        /// <summary>
        /// Vital signs use four numbered slots: slot n of BpHigh, BpLow, Pulse, Respire and
        /// Temperature shares its suffix with Vstime n. The class fixes the slot count, so a row
        /// has no column for a fifth reading.
        /// </summary>
        [Column("ntpr_bphigh1")] public string BpHigh1 { get; set; }
        [Column("ntpr_bphigh2")] public string BpHigh2 { get; set; }
        [Column("ntpr_bphigh3")] public string BpHigh3 { get; set; }
        [Column("ntpr_bphigh4")] public string BpHigh4 { get; set; }
        [Column("ntpr_bplow1")] public string BpLow1 { get; set; }
        [Column("ntpr_bplow2")] public string BpLow2 { get; set; }
        [Column("ntpr_bplow3")] public string BpLow3 { get; set; }
        [Column("ntpr_bplow4")] public string BpLow4 { get; set; }
        [Column("ntpr_pulse1")] public string Pulse1 { get; set; }
        [Column("ntpr_pulse2")] public string Pulse2 { get; set; }
        [Column("ntpr_pulse3")] public string Pulse3 { get; set; }
        [Column("ntpr_pulse4")] public string Pulse4 { get; set; }
        [Column("ntpr_respire1")] public string Respire1 { get; set; }
        [Column("ntpr_respire2")] public string Respire2 { get; set; }
        [Column("ntpr_respire3")] public string Respire3 { get; set; }
        [Column("ntpr_respire4")] public string Respire4 { get; set; }
        [Column("ntpr_temperature1")] public string Temperature1 { get; set; }
        [Column("ntpr_temperature2")] public string Temperature2 { get; set; }
        [Column("ntpr_temperature3")] public string Temperature3 { get; set; }
        [Column("ntpr_temperature4")] public string Temperature4 { get; set; }
        [Column("ntpr_vstime1")] public string Vstime1 { get; set; }
        [Column("ntpr_vstime2")] public string Vstime2 { get; set; }
        [Column("ntpr_vstime3")] public string Vstime3 { get; set; }
        [Column("ntpr_vstime4")] public string Vstime4 { get; set; }
        /// <summary>
        /// Glucose readings likewise run from 1 to 4 next to GlucoseTime n, and insulin uses
        /// InsulinTime n with Ninsulin n and Insulin n.
        /// </summary>
        [Column("ntpr_glucosetime1")] public string GlucoseTime1 { get; set; }
        [Column("ntpr_glucosetime2")] public string GlucoseTime2 { get; set; }
        [Column("ntpr_glucosetime3")] public string GlucoseTime3 { get; set; }
        [Column("ntpr_glucosetime4")] public string GlucoseTime4 { get; set; }
        [Column("ntpr_glucose1")] public string Glucose1 { get; set; }
        [Column("ntpr_glucose2")] public string Glucose2 { get; set; }
        [Column("ntpr_glucose3")] public string Glucose3 { get; set; }
        [Column("ntpr_glucose4")] public string Glucose4 { get; set; }
        [Column("ntpr_insulintime1")] public string InsulinTime1 { get; set; }
        [Column("ntpr_insulintime2")] public string InsulinTime2 { get; set; }
        [Column("ntpr_insulintime3")] public string InsulinTime3 { get; set; }
        [Column("ntpr_insulintime4")] public string InsulinTime4 { get; set; }
        [Column("ntpr_ninsulin1")] public string Ninsulin1 { get; set; }
        [Column("ntpr_ninsulin2")] public string Ninsulin2 { get; set; }
        [Column("ntpr_ninsulin3")] public string Ninsulin3 { get; set; }
        [Column("ntpr_ninsulin4")] public string Ninsulin4 { get; set; }
        [Column("ntpr_insulin1")] public string Insulin1 { get; set; }
        [Column("ntpr_insulin2")] public string Insulin2 { get; set; }
        [Column("ntpr_insulin3")] public string Insulin3 { get; set; }
        [Column("ntpr_insulin4")] public string Insulin4 { get; set; }
        /// <summary>
        /// The intake and output groups (Oral, Parenteral, Urine, Stool, Stooltimes, Drainage,
        /// Fluid, Mixed, Tube and Tubefeeding) have three slots each, one fewer than the vital-sign
        /// groups, so a loop over slot numbers needs the right bound for each group.
        /// </summary>
        [Column("ntpr_oral1")] public string Oral1 { get; set; }
        [Column("ntpr_oral2")] public string Oral2 { get; set; }
        [Column("ntpr_oral3")] public string Oral3 { get; set; }
        [Column("ntpr_parenteral1")] public string Parenteral1 { get; set; }
        [Column("ntpr_parenteral2")] public string Parenteral2 { get; set; }
        [Column("ntpr_parenteral3")] public string Parenteral3 { get; set; }
        /// <summary>
        /// TotalIntake has only slot 1 and is stored as a string; nothing in the class adds up the
        /// Oral and Parenteral slots into it.
        /// </summary>
        [Column("ntpr_totalintake1")] public string TotalIntake1 { get; set; }
        [Column("ntpr_urine1")] public string Urine1 { get; set; }
        [Column("ntpr_urine2")] public string Urine2 { get; set; }
        [Column("ntpr_urine3")] public string Urine3 { get; set; }
        [Column("ntpr_stool1")] public string Stool1 { get; set; }
        [Column("ntpr_stool2")] public string Stool2 { get; set; }
        [Column("ntpr_stool3")] public string Stool3 { get; set; }
        [Column("ntpr_stooltimes1")] public string Stooltimes1 { get; set; }
        [Column("ntpr_stooltimes2")] public string Stooltimes2 { get; set; }
        [Column("ntpr_stooltimes3")] public string Stooltimes3 { get; set; }
        [Column("ntpr_drainage1")] public string Drainage1 { get; set; }
        [Column("ntpr_drainage2")] public string Drainage2 { get; set; }
        [Column("ntpr_drainage3")] public string Drainage3 { get; set; }
        [Column("ntpr_fluid1")] public string Fluid1 { get; set; }
        [Column("ntpr_fluid2")] public string Fluid2 { get; set; }
        [Column("ntpr_fluid3")] public string Fluid3 { get; set; }
        [Column("ntpr_mixed1")] public string Mixed1 { get; set; }
        [Column("ntpr_mixed2")] public string Mixed2 { get; set; }
        [Column("ntpr_mixed3")] public string Mixed3 { get; set; }
        /// <summary>
        /// Meals have a single slot each rather than numbered groups.
        /// </summary>
        [Column("ntpr_breakfast1")] public string Breakfast1 { get; set; }
        [Column("ntpr_lunch1")] public string Lunch1 { get; set; }
        [Column("ntpr_dinner1")] public string Dinner1 { get; set; }
        [Column("ntpr_tube1")] public string Tube1 { get; set; }
        [Column("ntpr_tube2")] public string Tube2 { get; set; }
        [Column("ntpr_tube3")] public string Tube3 { get; set; }
        [Column("ntpr_tubefeeding1")] public string Tubefeeding1 { get; set; }
        [Column("ntpr_tubefeeding2")] public string Tubefeeding2 { get; set; }
        [Column("ntpr_tubefeeding3")] public string Tubefeeding3 { get; set; }
        /// <summary>
        /// The CPR, EKG, oxygen and artificial fields hold start/end or keep/out pairs as separate
        /// strings; the class does not check that an end comes after its start.
        /// </summary>
        [Column("ntpr_cprstart")] public string CPRStart { get; set; }
        [Column("ntpr_cprend")] public string CPREnd { get; set; }
        [Column("ntpr_oxygenkeep")] public string OxygenKeep { get; set; }
        [Column("ntpr_oxygenout")] public string OxygenOut { get; set; }
        [Column("ntpr_oxygen")] public string Oxygen { get; set; }
        [Column("ntpr_artificialkeep")] public string ArtificialKeep { get; set; }
        [Column("ntpr_artificialout")] public string ArtificialOut { get; set; }
        [Column("ntpr_ekgstart")] public string Ekgstart { get; set; }
        [Column("ntpr_ekgend")] public string Ekgend { get; set; }
        [Column("ntpr_ekgspo2")] public string Ekgspo2 { get; set; }
        [Column("ntpr_tintubation")] public string Tintubation { get; set; }
        [Column("ntpr_lintubation1")] public string Lintubation1 { get; set; }
        [Column("ntpr_cintubation1")] public string Cintubation1 { get; set; }
        [Column("ntpr_foley1")] public string Foley1 { get; set; }
        /// <summary>
        /// Erorder returns to four slots, matching the vital-sign groups rather than the three-slot
        /// intake groups.
        /// </summary>
        [Column("ntpr_erorder1")] public string Erorder1 { get; set; }
        [Column("ntpr_erorder2")] public string Erorder2 { get; set; }
        [Column("ntpr_erorder3")] public string Erorder3 { get; set; }
        [Column("ntpr_erorder4")] public string Erorder4 { get; set; }
    }

    // 섭취배설 기록 (nsiosheet)
    public class NsIOSheet
    {
        /// <summary>
        /// Instead of fixed slots like Nstpr, each NsIOSheet row is a single entry stamped by Ymd,
        /// Time, Shift and Nurse, so a day can hold any number of rows.
        /// </summary>
        [Column("io_auto")] public long Auto { get; set; }
        [Column("io_ymd")] public string Ymd { get; set; }
        [Column("io_time")] public string Time { get; set; }
        [Column("io_shift")] public string Shift { get; set; }
        [Column("io_nurse")] public string Nurse { get; set; }
        [Column("io_in_index")] public string InIndex { get; set; }
        /// <summary>
        /// Amounts are non-nullable doubles that start at 0, so an amount never set looks the same
        /// as a real zero. Only the labels InIndex, InEtc and InFluidName, plus Etc3, are strings
        /// that can be null.
        /// </summary>
        [Column("io_in_diet_g")] public double InDietG { get; set; }
        [Column("io_in_diet_cal")] public double InDietCal { get; set; }
        [Column("io_in_etc")] public string InEtc { get; set; }
        [Column("io_in_etc_cc")] public double InEtcCC { get; set; }
        [Column("io_in_etc_cal")] public double InEtcCal { get; set; }
        [Column("io_in_water")] public double InWater { get; set; }
        [Column("io_in_fluid_name")] public string InFluidName { get; set; }
        [Column("io_in_fluid_cc")] public double InFluidCC { get; set; }
        [Column("io_in_fluid")] public double InFluid { get; set; }
        [Column("io_out_vomit")] public double OutVomit { get; set; }
        [Column("io_out_stool")] public double OutStool { get; set; }
        [Column("io_out_urine_freq")] public double OutUrineFreq { get; set; }
        [Column("io_out_urine")] public double OutUrine { get; set; }
        [Column("io_out_etc")] public double OutEtc { get; set; }
        [Column("io_etc3")] public string Etc3 { get; set; }
    }

    // 인슐린 기록 (insulin)
    public class Insulin
    {
        /// <summary>
        /// Insulin keeps one row per dose with its own Ymd and Time, unlike the four fixed insulin
        /// slots of Nstpr. Volume, Blood and Urine are strings, so any arithmetic on them must
        /// parse them first.
        /// </summary>
        [Column("is_auto")] public long Auto { get; set; }
        [Column("is_ymd")] public string Ymd { get; set; }
        [Column("is_time")] public string Time { get; set; }
        [Column("is_yscode")] public string Yscode { get; set; }
        [Column("is_myung")] public string Myung { get; set; }
        [Column("is_part")] public string Part { get; set; }
        [Column("is_volume")] public string Volume { get; set; }
        [Column("is_blood")] public string Blood { get; set; }
        [Column("is_urine")] public string Urine { get; set; }
        [Column("is_memo")] public string Memo { get; set; }
        [Column("is_inuser")] public string Inuser { get; set; }
    }

    // kc
    public class Kc
    {
        /// <summary>
        /// Kc maps only kc_kctime; any other kc column would need its own property before it could
        /// be read through this class.
        /// </summary>
        [Column("kc_kctime")] public string Kctime { get; set; }
    }

    // 입원 (it)
    public class It
    {
        /// <summary>
        /// It carries only the key and Ibymd, the same property name that Vs uses.
        /// </summary>
        [Column("it_auto")] public long Auto { get; set; }
        [Column("it_ibymd")] public string Ibymd { get; set; }
    }

    // 입원 보험 (ich)
    public class Ich
    {
        /// <summary>
        /// Ich maps the column ch_yuhyung, whose prefix is ch_ rather than ich_.
        /// </summary>
        [Column("ch_yuhyung")] public string Yuhyung { get; set; }
    }

    // 병상 이력 (usf_bsh_latestdata 의 bscode/jinchal)
    public class Bsh
    {
        /// <summary>
        /// These two properties match Vs.Bscode and Vs.Jinchal by name and type.
        /// </summary>
        [Column("bsh_bscode")] public string Bscode { get; set; }
        [Column("bsh_jinchal")] public string Jinchal { get; set; }
    }
}
