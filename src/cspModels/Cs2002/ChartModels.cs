/*
 * Entity classes filled from query rows. Each property's Column attribute names its database
 * column, and the comment above each class names its table. The classes hold no logic. Ids are
 * longs and most other columns, dates included, are strings, so conversion is left to helpers such
 * as modCommon.getDate.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Cs2002
{
    // 협진 (consult)
    public class Consult
    {
        /// <summary>
        /// Consult keys on a long auto column like the other tables here, with every other column
        /// kept as text.
        /// </summary>
        [Column("con_auto")] public long Auto { get; set; }
        [Column("con_ymd")] public string Ymd { get; set; }
        [Column("con_gubun")] public string Gubun { get; set; }
        [Column("con_fromyuhyung")] public string Fromyuhyung { get; set; }
        [Column("con_fromjinchal")] public string Fromjinchal { get; set; }
        [Column("con_request")] public string Request { get; set; }
        [Column("con_endymd")] public string EndYmd { get; set; }
        [Column("con_toyuhyung")] public string Toyuhyung { get; set; }
        [Column("con_tojinchal")] public string Tojinchal { get; set; }
        /// <summary>
        /// Named ConConsult because C# forbids a member with the same name as its enclosing class
        /// Consult.
        /// </summary>
        [Column("con_consult")] public string ConConsult { get; set; }
    }

    // 초진기록 (firstchart)
    public class Firstchart
    {
        [Column("fc_auto")] public long Auto { get; set; }
        /// <summary>
        /// Firstchart's date column is fc_fymd, mapped to Fymd rather than Ymd, and its time is a
        /// separate string.
        /// </summary>
        [Column("fc_fymd")] public string Fymd { get; set; }
        [Column("fc_time")] public string Time { get; set; }
        [Column("fc_weibgu")] public string Weibgu { get; set; }
        [Column("fc_jinchal")] public string Jinchal { get; set; }
        [Column("fc_cc")] public string Cc { get; set; }
        [Column("fc_pi")] public string Pi { get; set; }
        [Column("fc_phx")] public string Phx { get; set; }
        [Column("fc_shx")] public string Shx { get; set; }
        [Column("fc_fhx")] public string Fhx { get; set; }
        [Column("fc_ros")] public string Ros { get; set; }
        [Column("fc_plan")] public string Plan { get; set; }
        [Column("fc_se")] public string Se { get; set; }
        [Column("fc_lab")] public string Lab { get; set; }
        [Column("fc_diag")] public string Diag { get; set; }
    }

    // 검사 처방 (gd03)
    public class Gd
    {
        /// <summary>
        /// These rows are what IGd03Repository.GetGumsaList returns.
        /// </summary>
        [Column("gd_auto")] public long Auto { get; set; }
        [Column("gd_weibgu")] public string Weibgu { get; set; }
        [Column("gd_chart")] public string Chart { get; set; }
        [Column("gd_yuhyung")] public string Yuhyung { get; set; }
        [Column("gd_ymd")] public string Ymd { get; set; }
        [Column("gd_sebugubun")] public string SebuGubun { get; set; }
        [Column("gd_chamgo")] public string Chamgo { get; set; }
        [Column("gd_sex")] public string Sex { get; set; }
        [Column("gd_nai")] public string Nai { get; set; }
    }

    // 차팅 항목 (ch{yyyyMM})
    public class Ch
    {
        /// <summary>
        /// Only two columns are mapped. The monthly table name is supplied by the query, as the
        /// chTbl argument of IChLaRepository.GetChLaJoinedList shows.
        /// </summary>
        [Column("ch_yscode")] public string YsCode { get; set; }
        [Column("ch_myung")] public string Myung { get; set; }
    }

    // 검사 결과 (la{yyyyMM})
    public class La
    {
        /// <summary>
        /// La maps la_etc5 but no other la_etc column, and la_values and la_jungsang stay plain
        /// text.
        /// </summary>
        [Column("la_auto")] public long Auto { get; set; }
        [Column("la_submyung")] public string SubMyung { get; set; }
        [Column("la_danwi")] public string Danwi { get; set; }
        [Column("la_finishymd")] public string FinishYmd { get; set; }
        [Column("la_jungsang")] public string Jungsang { get; set; }
        [Column("la_values")] public string Values { get; set; }
        [Column("la_etc5")] public string Etc5 { get; set; }
    }

    // 처방 이력 (dd)
    public class Dd
    {
        /// <summary>
        /// Dd maps no key column, so its rows carry no identity of their own; they are read through
        /// IDdRepository.FindByYmds.
        /// </summary>
        [Column("dd_ymd")] public string Ymd { get; set; }
        [Column("dd_saup")] public string Saup { get; set; }
        [Column("dd_weibgu")] public string Weibgu { get; set; }
        [Column("dd_yuhyung")] public string Yuhyung { get; set; }
        [Column("dd_jinchal")] public string Jinchal { get; set; }
        [Column("dd_gubun")] public string Gubun { get; set; }
        [Column("dd_code")] public string Code { get; set; }
        [Column("dd_myung")] public string Myung { get; set; }
        [Column("dd_gupyeo")] public string Gupyeo { get; set; }
        /// <summary>
        /// McSeq is the only int property in Dd; every other mapped column is a string.
        /// </summary>
        [Column("dd_mcseq")] public int McSeq { get; set; }
        [Column("dd_ilto")] public string Ilto { get; set; }
        [Column("dd_haesu")] public string Haesu { get; set; }
        [Column("dd_chongto")] public string Chongto { get; set; }
        [Column("dd_yongbup")] public string Yongbup { get; set; }
        [Column("dd_chim")] public string Chim { get; set; }
        [Column("dd_hyul1")] public string Hyul1 { get; set; }
        [Column("dd_hyul2")] public string Hyul2 { get; set; }
        [Column("dd_hyul3")] public string Hyul3 { get; set; }
    }

    // 태블릿 노트 (tnote)
    public class Tnote
    {
        /// <summary>
        /// Tnote and TnoteItem map unprefixed column names, unlike the other classes here.
        /// </summary>
        [Column("id")] public long Id { get; set; }
        [Column("chart")] public string Chart { get; set; }
        [Column("ymd")] public string Ymd { get; set; }
        [Column("kind")] public string Kind { get; set; }
        [Column("user_id")] public string UserId { get; set; }
    }

    // 태블릿 노트 페이지 (tnote_item)
    public class TnoteItem
    {
        [Column("id")] public long Id { get; set; }
        /// <summary>
        /// TnoteId is a long like Tnote.Id, and Page is an int, so pages sort numerically.
        /// </summary>
        [Column("tnote_id")] public long TnoteId { get; set; }
        [Column("page")] public int Page { get; set; }
        /// <summary>
        /// Image maps a binary column to a byte array that holds the whole value in memory.
        /// </summary>
        [Column("image")] public byte[] Image { get; set; }
    }
}
