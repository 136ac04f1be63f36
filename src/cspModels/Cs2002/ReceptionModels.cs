/*
 * Row classes for the reception-side tables, one class per table. Each property's Column attribute
 * gives the database column, and the property name drops the table prefix, so wj_chart becomes
 * Chart. The classes hold no logic and no references to each other; rows relate only through
 * repeated values, such as Bh.WjAuto matching Wj.Auto and the chart string appearing in Wj, Bh and
 * Jd. Strings in Wj, Bh, Jd and PiInformation start non-null (empty, or "0" for Jd.Check and
 * Jd.Boryu), while IlbanForm, Doctor and the PiInformation byte arrays start null, so code reading
 * those must allow for null.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Cs2002
{
    // 환자 기본정보 (wj)
    public class Wj
    {
        /// <summary>
        /// Auto is a long row key that Bh refers back to through bh_wjauto; for a new patient the
        /// desk tests expect the new bh row's bh_wjauto to equal the wj_auto of the same chart.
        /// </summary>
        [Column("wj_auto")] public long Auto { get; set; }
        /// <summary>
        /// Chart is text. The desk tests build charts as eight-digit zero-padded numbers with
        /// ToString("D8"), so equal-length strings sort like numbers and MAX(wj_chart) finds the
        /// highest one.
        /// </summary>
        [Column("wj_chart")] public string Chart { get; set; } = "";
        [Column("wj_suname")] public string Suname { get; set; } = "";
        [Column("wj_csuname")] public string CSuname { get; set; } = "";
        /// <summary>
        /// Jumin is stored encrypted: every desk-test query compares wj_jumin with the SQL that
        /// modCommon.Encryptsql returns, never with the plain 13-digit value, and the desk replies
        /// hand the jumin back decrypted.
        /// </summary>
        [Column("wj_jumin")] public string Jumin { get; set; } = "";
        [Column("wj_tel")] public string Tel { get; set; } = "";
        [Column("wj_post")] public string Post { get; set; } = "";
        [Column("wj_bunji")] public string Bunji { get; set; } = "";
        [Column("wj_gongje")] public string Gongje { get; set; } = "";
        /// <summary>
        /// For a patient created by a mobile reception, the desk tests expect Fymd to be the
        /// reception day.
        /// </summary>
        [Column("wj_fymd")] public string Fymd { get; set; } = "";
        [Column("wj_lymd")] public string Lymd { get; set; } = "";
        [Column("wj_chamgo")] public string Chamgo { get; set; } = "";
        /// <summary>
        /// A mobile reception writes the chosen doctor's code into Jinchal and that doctor's
        /// department code into Kwamok, giving DK01 and 01 in the desk test.
        /// </summary>
        [Column("wj_kwamok")] public string Kwamok { get; set; } = "";
        [Column("wj_jinchal")] public string Jinchal { get; set; } = "";
        [Column("wj_pdoctor")] public string Pdoctor { get; set; } = "";
        [Column("wj_xray")] public string Xray { get; set; } = "";
        [Column("wj_ibdc")] public string Ibdc { get; set; } = "";
        [Column("wj_wedc")] public string Wedc { get; set; } = "";
        [Column("wj_mansung")] public string Mansung { get; set; } = "";
        [Column("wj_username")] public string Username { get; set; } = "";
        /// <summary>
        /// A phone search compares only the digits of Tel and Hptel, so "010-7788-5501" in Tel and
        /// "(010) 7788 5501" in Hptel both match 01077885501.
        /// </summary>
        [Column("wj_hptel")] public string Hptel { get; set; } = "";
        [Column("wj_email")] public string Email { get; set; } = "";
        [Column("wj_famnum")] public string Famnum { get; set; } = "";
        [Column("wj_hanbang")] public string Hanbang { get; set; } = "";
        [Column("wj_etc1")] public string Etc1 { get; set; } = "";
        [Column("wj_etc2")] public string Etc2 { get; set; } = "";
        [Column("wj_etc3")] public string Etc3 { get; set; } = "";
        [Column("wj_um")] public string Um { get; set; } = "";
        [Column("wj_black")] public string Black { get; set; } = "";
        [Column("wj_memo")] public string Memo { get; set; } = "";
        [Column("wj_wekuk")] public string Wekuk { get; set; } = "";
        /// <summary>
        /// Birthday is an eight-digit string; the desk test helper builds it as "19" plus the first
        /// six jumin digits, so 7704042234564 gives 19770404.
        /// </summary>
        [Column("wj_birthday")] public string Birthday { get; set; } = "";
        /// <summary>
        /// Etc4 set to "1" marks a reserved chart. When the desk gives a new patient a chart
        /// number, it skips such rows, so two reserved charts just above the highest unreserved one
        /// push the new chart two places further.
        /// </summary>
        [Column("wj_etc4")] public string Etc4 { get; set; } = "";
        [Column("wj_etc5")] public string Etc5 { get; set; } = "";
        [Column("wj_etc6")] public string Etc6 { get; set; } = "";
        [Column("wj_etc7")] public string Etc7 { get; set; } = "";
        [Column("wj_etc8")] public string Etc8 { get; set; } = "";
        /// <summary>
        /// Ptseq is an int rather than a string like its neighbours, so it starts at 0; a mobile
        /// reception writes 1 into it.
        /// </summary>
        [Column("wj_ptseq")] public int Ptseq { get; set; }
        [Column("wj_juso")] public string Juso { get; set; } = "";
        [Column("wj_etc9")] public string Etc9 { get; set; } = "";
        [Column("wj_etc10")] public string Etc10 { get; set; } = "";
        [Column("wj_etc11")] public string Etc11 { get; set; } = "";
        [Column("wj_etc12")] public string Etc12 { get; set; } = "";
        [Column("wj_etc13")] public string Etc13 { get; set; } = "";
        [Column("wj_etc14")] public string Etc14 { get; set; } = "";
        [Column("wj_etc15")] public string Etc15 { get; set; } = "";
        [Column("wj_enctype")] public string Enctype { get; set; } = "";
        [Column("wj_sex")] public string Sex { get; set; } = "";
        [Column("wj_rtf")] public string Rtf { get; set; } = "";
        [Column("wj_memoRtf")] public string MemoRtf { get; set; } = "";
        [Column("wj_etc16")] public string Etc16 { get; set; } = "";
        [Column("wj_etc17")] public string Etc17 { get; set; } = "";
        [Column("wj_etc18")] public string Etc18 { get; set; } = "";
        [Column("wj_etc19")] public string Etc19 { get; set; } = "";
        [Column("wj_etc20")] public string Etc20 { get; set; } = "";
        [Column("wj_etc21")] public string Etc21 { get; set; } = "";
        [Column("wj_etc22")] public string Etc22 { get; set; } = "";
        [Column("wj_etc23")] public string Etc23 { get; set; } = "";
        [Column("wj_etc24")] public string Etc24 { get; set; } = "";
        [Column("wj_etc25")] public string Etc25 { get; set; } = "";
    }

    // 보험 정보 (bh)
    public class Bh
    {
        /// <summary>
        /// A bh row links to its patient both by WjAuto and by the chart string; the desk cleanup
        /// finds bh rows by joining on the chart alone.
        /// </summary>
        [Column("bh_auto")] public long Auto { get; set; }
        [Column("bh_wjauto")] public long WjAuto { get; set; }
        [Column("bh_chart")] public string Chart { get; set; } = "";
        /// <summary>
        /// One chart can hold several bh rows with different dates and types. With rows dated
        /// 20240101 (type 11) and 20240301 (type 05), the desk test expects the reception to copy
        /// the 20240101 row's type and date into jd.
        /// </summary>
        [Column("bh_chymd")] public string ChYmd { get; set; } = "";
        /// <summary>
        /// Yuhyung is copied into Jd.Yuhyung at reception; a new patient gets "11" here, while an
        /// existing "05" row makes the reception add a second bh row.
        /// </summary>
        [Column("bh_yuhyung")] public string Yuhyung { get; set; } = "";
        [Column("bh_saupkiho")] public string Saupkiho { get; set; } = "";
        [Column("bh_kwange")] public string Kwange { get; set; } = "";
        [Column("bh_piboname")] public string Piboname { get; set; } = "";
        [Column("bh_pibojumin")] public string Pibojumin { get; set; } = "";
        [Column("bh_jungno")] public string Jungno { get; set; } = "";
        /// <summary>
        /// For a patient whose only bh row has type 05 and Jongbl "2", the added row has Jongbl
        /// "1", today's ChYmd, Saupkiho 11010, Okymd 20240101 and an empty Jungno. These match the
        /// values the desk test reads from nmessage2.
        /// </summary>
        [Column("bh_jongbl")] public string Jongbl { get; set; } = "";
        [Column("bh_upchemyung")] public string Upchemyung { get; set; } = "";
        [Column("bh_sungkiho")] public string Sungkiho { get; set; } = "";
        [Column("bh_sagoymd")] public string Sagoymd { get; set; } = "";
        [Column("bh_okymd")] public string Okymd { get; set; } = "";
        [Column("bh_username")] public string Username { get; set; } = "";
        [Column("bh_acceptno")] public string Acceptno { get; set; } = "";
        [Column("bh_vouchno")] public string Vouchno { get; set; } = "";
        [Column("bh_etc1")] public string Etc1 { get; set; } = "";
        [Column("bh_etc2")] public string Etc2 { get; set; } = "";
        [Column("bh_etc3")] public string Etc3 { get; set; } = "";
        [Column("bh_etc4")] public string Etc4 { get; set; } = "";
        [Column("bh_etc5")] public string Etc5 { get; set; } = "";
        [Column("bh_enctype")] public string Enctype { get; set; } = "";
    }

    // 접수 (jd)
    public class Jd
    {
        /// <summary>
        /// Auto is the only numeric field; every other jd value, counts and flags included, is a
        /// string.
        /// </summary>
        [Column("jd_auto")] public long Auto { get; set; }
        /// <summary>
        /// The desk's doctor list counts only rows whose Ymd is today, so a row dated 20200101 for
        /// the same doctor is not counted.
        /// </summary>
        [Column("jd_ymd")] public string Ymd { get; set; } = "";
        [Column("jd_time")] public string Time { get; set; } = "";
        [Column("jd_chart")] public string Chart { get; set; } = "";
        [Column("jd_jinchal")] public string Jinchal { get; set; } = "";
        [Column("jd_saup")] public string Saup { get; set; } = "";
        /// <summary>
        /// Check starts as "0". While a chart has a jd row still at "0", a second reception is
        /// refused with code IsJdExists. Setting that row's Check to "2" lets the next reception
        /// through.
        /// </summary>
        [Column("jd_check")] public string Check { get; set; } = "0";
        [Column("jd_suname")] public string Suname { get; set; } = "";
        [Column("jd_jumin")] public string Jumin { get; set; } = "";
        [Column("jd_sex")] public string Sex { get; set; } = "";
        /// <summary>
        /// Nai holds the age as text; for a person born in 1977 the desk test expects the current
        /// year minus 1977.
        /// </summary>
        [Column("jd_nai")] public string Nai { get; set; } = "";
        /// <summary>
        /// Boryu also starts as "0", and a mobile reception writes "0" to both Check and Boryu. For
        /// one doctor with today's rows at Check/Boryu 0/0, 1/0, 2/0 and 0/1 plus an old row, the
        /// desk test expects a waiting count of 2.
        /// </summary>
        [Column("jd_boryu")] public string Boryu { get; set; } = "0";
        [Column("jd_yuhyung")] public string Yuhyung { get; set; } = "";
        [Column("jd_chymd")] public string ChYmd { get; set; } = "";
        [Column("jd_gubun")] public string Gubun { get; set; } = "";
        /// <summary>
        /// Sayu joins the reception reasons with ", ": a treatment flag and a vaccination flag each
        /// add a word, then the free text follows with its surrounding spaces trimmed.
        /// </summary>
        [Column("jd_sayu")] public string Sayu { get; set; } = "";
        [Column("jd_username")] public string Username { get; set; } = "";
        [Column("jd_er")] public string Er { get; set; } = "";
        [Column("jd_chojae")] public string Chojae { get; set; } = "";
        /// <summary>
        /// The desk tests expect Gongsang "H" for a newly created patient, empty for a known
        /// patient of type 11, and "E" for type 05.
        /// </summary>
        [Column("jd_gongsang")] public string Gongsang { get; set; } = "";
        [Column("jd_yewe")] public string Yewe { get; set; } = "";
        [Column("jd_etc1")] public string Etc1 { get; set; } = "";
        [Column("jd_etc2")] public string Etc2 { get; set; } = "";
        [Column("jd_etc3")] public string Etc3 { get; set; } = "";
        [Column("jd_med")] public string Med { get; set; } = "";
        [Column("jd_inj")] public string Inj { get; set; } = "";
        [Column("jd_lab")] public string Lab { get; set; } = "";
        [Column("jd_pt")] public string Pt { get; set; } = "";
        [Column("jd_xray")] public string Xray { get; set; } = "";
        [Column("jd_indate")] public string Indate { get; set; } = "";
        [Column("jd_update")] public string Update { get; set; } = "";
        [Column("jd_dcdate")] public string Dcdate { get; set; } = "";
        [Column("jd_upuser")] public string Upuser { get; set; } = "";
        [Column("jd_dcuser")] public string Dcuser { get; set; } = "";
        [Column("jd_qualify")] public string Qualify { get; set; } = "";
        [Column("jd_revisit")] public string Revisit { get; set; } = "";
        [Column("jd_etc4")] public string Etc4 { get; set; } = "";
        [Column("jd_etc5")] public string Etc5 { get; set; } = "";
        [Column("jd_etc6")] public string Etc6 { get; set; } = "";
        [Column("jd_etc7")] public string Etc7 { get; set; } = "";
        [Column("jd_etc8")] public string Etc8 { get; set; } = "";
        [Column("jd_etc9")] public string Etc9 { get; set; } = "";
        [Column("jd_etc10")] public string Etc10 { get; set; } = "";
        [Column("jd_etc11")] public string Etc11 { get; set; } = "";
        [Column("jd_etc12")] public string Etc12 { get; set; } = "";
        [Column("jd_etc13")] public string Etc13 { get; set; } = "";
        [Column("jd_etc14")] public string Etc14 { get; set; } = "";
        [Column("jd_etc15")] public string Etc15 { get; set; } = "";
        [Column("jd_consultation")] public string Consultation { get; set; } = "";
        [Column("jd_status")] public string Status { get; set; } = "";
        [Column("jd_fromjinchal")] public string Fromjinchal { get; set; } = "";
        [Column("jd_request")] public string Request { get; set; } = "";
        [Column("jd_consult")] public string Consult { get; set; } = "";
        [Column("jd_etc16")] public string Etc16 { get; set; } = "";
        [Column("jd_etc17")] public string Etc17 { get; set; } = "";
        [Column("jd_etc18")] public string Etc18 { get; set; } = "";
        [Column("jd_etc19")] public string Etc19 { get; set; } = "";
        [Column("jd_etc20")] public string Etc20 { get; set; } = "";
        [Column("jd_ddnonftf")] public string Ddnonftf { get; set; } = "";
        [Column("jd_ddpay")] public string Ddpay { get; set; } = "";
        [Column("jd_ddjincomplete")] public string Ddjincomplete { get; set; } = "";
        [Column("jd_chojae1")] public string Chojae1 { get; set; } = "";
        /// <summary>
        /// A new patient's reception gets Etc21 "1" and Etc24 "C"; for a known patient Etc24 stays
        /// empty.
        /// </summary>
        [Column("jd_etc21")] public string Etc21 { get; set; } = "";
        [Column("jd_etc22")] public string Etc22 { get; set; } = "";
        [Column("jd_etc23")] public string Etc23 { get; set; } = "";
        [Column("jd_etc24")] public string Etc24 { get; set; } = "";
        [Column("jd_etc25")] public string Etc25 { get; set; } = "";
    }

    // 개인정보 활용 동의 (piinformation)
    public class PiInformation
    {
        /// <summary>
        /// Consent rows are looked up by Yoyangkiho together with the encrypted Jumin, so one
        /// person can hold a separate consent row for each Yoyangkiho.
        /// </summary>
        [Column("pi_saup")] public string Saup { get; set; } = "";
        [Column("pi_yoyangkiho")] public string Yoyangkiho { get; set; } = "";
        [Column("pi_jumin")] public string Jumin { get; set; } = "";
        [Column("pi_ymd")] public string Ymd { get; set; } = "";
        [Column("pi_suname")] public string Suname { get; set; } = "";
        [Column("pi_relationship")] public string Relationship { get; set; } = "";
        [Column("pi_username")] public string Username { get; set; } = "";
        /// <summary>
        /// Sign and Guardsign have no initializer and stay null until set; a saved signature of
        /// bytes 1, 2, 3 reads back from the table as HEX 010203.
        /// </summary>
        [Column("pi_sign")] public byte[] Sign { get; set; }
        [Column("pi_hospital")] public string Hospital { get; set; } = "";
        [Column("pi_etc1")] public string Etc1 { get; set; } = "";
        [Column("pi_etc2")] public string Etc2 { get; set; } = "";
        [Column("pi_etc3")] public string Etc3 { get; set; } = "";
        [Column("pi_etc4")] public string Etc4 { get; set; } = "";
        [Column("pi_etc5")] public string Etc5 { get; set; } = "";
        /// <summary>
        /// Chk1 and Chk2 hold "T" or "F". Saving with private true and marketing false gives "T"
        /// and "F", and an existing row with Chk1 "T" makes the desk report the person as
        /// consented.
        /// </summary>
        [Column("pi_chk1")] public string Chk1 { get; set; } = "";
        [Column("pi_chk2")] public string Chk2 { get; set; } = "";
        /// <summary>
        /// When a consent is saved, Etc3, Etc4 and Xml receive the code, the Dup number and the XML
        /// of the chosen ilbanform row.
        /// </summary>
        [Column("pi_form")] public string Form { get; set; } = "";
        [Column("pi_xml")] public string Xml { get; set; } = "";
        [Column("pi_enctype")] public string Enctype { get; set; } = "";
        [Column("pi_guardsign")] public byte[] Guardsign { get; set; }
        [Column("pi_etc6")] public string Etc6 { get; set; } = "";
        [Column("pi_etc7")] public string Etc7 { get; set; } = "";
        [Column("pi_etc8")] public string Etc8 { get; set; } = "";
        [Column("pi_etc9")] public string Etc9 { get; set; } = "";
        [Column("pi_etc10")] public string Etc10 { get; set; } = "";
    }

    // 건강보험 자격조회 결과 (nmessage2); Nmessage2Repository 는 익명 매개변수로 갱신만 한다
    public class Nmessage2
    {
    }

    // 동의서 서식 (ilbanform)
    public class IlbanForm
    {
        /// <summary>
        /// Code is the key the consent save looks up; the column has no initializer, so an unset
        /// Code is null.
        /// </summary>
        [Column("form_code")] public string Code { get; set; }
        /// <summary>
        /// Several rows can share one Code with different Dup values; the consent save takes the
        /// row with the larger Dup, so 990002 wins over 990001.
        /// </summary>
        [Column("form_dup")] public int Dup { get; set; }
        [Column("form_xml")] public string Xml { get; set; }
    }

    // 진료실/의사 (doctor)
    public class Doctor
    {
        /// <summary>
        /// Code is the value that the reception payload's doctorState.code and the Jinchal fields
        /// of Wj and Jd carry.
        /// </summary>
        [Column("doctor_code")] public string Code { get; set; }
        [Column("doctor_name")] public string Name { get; set; }
        /// <summary>
        /// The desk's doctor list returns Myung as the room name and Name as the doctor name.
        /// </summary>
        [Column("doctor_myung")] public string Myung { get; set; }
        /// <summary>
        /// Kwamok holds a department code such as "01", which the doctor list turns into a
        /// department name.
        /// </summary>
        [Column("doctor_kwamok")] public string Kwamok { get; set; }
        /// <summary>
        /// Gumjin is passed through as the doctor's checkup flag; the desk test expects "Y" for
        /// DK01.
        /// </summary>
        [Column("doctor_gumjin")] public string Gumjin { get; set; }
    }
}
