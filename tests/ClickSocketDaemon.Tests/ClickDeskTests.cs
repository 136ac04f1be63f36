using System;
using System.Linq;
using System.Net;
using ClickSocketDaemon.Services;
using cspModCommon;
using Newtonsoft.Json.Linq;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    public class ClickDeskTests
    {
        /// <summary>
        /// All tests share one room and four 13-digit jumin values. D1 to D4 are reused across
        /// tests, so each test calls Clean on the ones it touches before seeding.
        /// </summary>
        const string Room = "room-desk-test", D1 = "7701011234561", D2 = "7702022234562", D3 = "7703031234563", D4 = "7704042234564";
        /// <summary>
        /// xUnit builds a new instance for every test, so the constructor runs each time; this
        /// static flag limits the Connect call to the first instance in the process.
        /// </summary>
        static bool connected;

        public ClickDeskTests()
        {
            if (!connected) { Connect<ISockClickDeskHsService>(Room); connected = true; }
            // Every test starts with no jd rows for DK01 to DK03. REPLACE rewrites the three
            // doctors: DK02 has a doctor_jungji date in the past and DK03 a doctor_ymd far in the
            // future, and only DK01 ends up in the desk's doctor list.
            Sql(@"DELETE FROM jd WHERE jd_jinchal IN ('DK01','DK02','DK03');
REPLACE INTO doctor (doctor_code, doctor_ymd, doctor_jungji, doctor_name, doctor_myung, doctor_kwamok, doctor_gumjin, doctor_saup)
VALUES ('DK01','20200101','','데스크의사','1진료실','01','Y','1'), ('DK02','20200101','20200102','중지의사','2진료실','01','',''), ('DK03','29991231','','예정의사','3진료실','01','','1')");
        }

        /// <summary>
        /// E sends event ev with the payload to /desk in Room and returns the JSON reply, on which
        /// the tests index error, isConsented and other fields.
        /// </summary>
        static JToken E(string ev, object payload) => Emit("/desk", Room, ev, payload);
        /// <summary>
        /// The result is spliced straight into SQL text without quotes, so Encryptsql must return a
        /// complete SQL expression, not a bare value.
        /// </summary>
        static string Enc(string jumin) => modCommon.Encryptsql(jumin);
        /// <summary>
        /// Row reads a single value as a string, which the tests use with CONCAT_WS so that one
        /// string comparison checks many columns at once.
        /// </summary>
        static string Row(string sql, object p = null) => Scalar<string>(sql, p);

        static void Clean(params string[] jumins)
        {
            // The bh delete runs first because it finds rows by joining to wj on the chart; once
            // the wj row is gone, that join would match nothing.
            foreach (var j in jumins)
                Sql($@"DELETE bh FROM bh JOIN wj ON bh_chart = wj_chart WHERE wj_jumin = {Enc(j)};
DELETE FROM wj WHERE wj_jumin = {Enc(j)}; DELETE FROM nmessage2 WHERE msg2_jumin = {Enc(j)}; DELETE FROM piinformation WHERE pi_jumin = {Enc(j)}");
        }

        static void InsertWj(string chart, string jumin, string name, string tel = "", string hptel = "") =>
            Sql($"INSERT INTO wj (wj_chart, wj_suname, wj_csuname, wj_jumin, wj_birthday, wj_sex, wj_jinchal, wj_tel, wj_hptel) VALUES (@chart, @name, @name, {Enc(jumin)}, CONCAT('19', LEFT(@jumin, 6)), 'F', 'DK01', @tel, @hptel)",
                new { chart, jumin, name, tel, hptel });

        /// <summary>
        /// The payload a mobile reception sends: the patient fields, DK01 as the doctor, two reason
        /// flags, and free text with surrounding spaces so that trimming can be checked.
        /// </summary>
        static object Reception(string jumin, string name) => new
        {
            patientState = new { jumin, suname = name, phoneNumber = "010-7701-0101", postalCode = "06234", address = "서울시 강남구", addressDetail = "1동" },
            doctorState = new { code = "DK01" },
            reasonState = new { treatment = true, vaccination = true, etc = " 두통 " },
            isQRScanned = false
        };

        [Fact]
        public void GetMobileDoctorInfo_lists_todays_doctors_with_department_name_waiting_count_and_checkup_flag()
        {
            // Four rows dated today cover the Check/Boryu combinations 0/0, 1/0, 2/0 and 0/1, and
            // one row from 20200101 checks that other days are ignored; the expected waiting count
            // is 2.
            Sql(@"INSERT INTO jd (jd_ymd, jd_chart, jd_jinchal, jd_check, jd_boryu) VALUES
(@t,'77000011','DK01','0','0'), (@t,'77000012','DK01','1','0'), (@t,'77000013','DK01','2','0'), (@t,'77000014','DK01','0','1'), ('20200101','77000015','DK01','0','0')", new { t = Today });
            var doctors = E("getMobileDoctorInfo", new { }).Where(d => ((string)d["code"]).StartsWith("DK")).ToList();
            var d1 = Assert.Single(doctors);
            // Department code 01 must come back as its name, and the Gumjin "Y" set by the
            // constructor passes straight through.
            Assert.Equal("DK01|데스크의사|1진료실|내과|2|Y", string.Join("|", d1["code"], d1["name"], d1["jinchalName"], d1["kwamokName"], d1["waitingPatientsCount"], d1["gumjin"]));
        }

        [Fact]
        public void GetMobilePatientInfo_by_phone_matches_the_digits_of_tel_and_mobile_and_gives_the_decrypted_jumin()
        {
            Clean("7705051234565", "7706062234566", "7707071234567");
            // The first two numbers differ only in punctuation and reduce to the searched digits;
            // the third differs in its last digit and must not match.
            InsertWj("77000031", "7705051234565", "전화일", tel: "010-7788-5501");
            InsertWj("77000032", "7706062234566", "전화이", hptel: "(010) 7788 5501");
            InsertWj("77000033", "7707071234567", "전화삼", tel: "010-7788-5502");
            var found = E("getMobilePatientInfo", new { phoneNumber = "01077885501" }).OrderBy(p => (string)p["chart"]).ToList();
            // Results are ordered by chart before comparing, because the reply order is not part
            // of the expectation.
            Assert.Equal(new[] { "77000031|전화일|7705051234565|19770505", "77000032|전화이|7706062234566|19770606" },
                found.Select(p => string.Join("|", p["chart"], p["suname"], p["jumin"], p["birthday"])));
        }

        [Fact]
        public void GetMobilePatientInfo_by_jumin_finds_the_chart_or_with_a_name_checks_the_qualification()
        {
            Clean(D3, D4);
            InsertWj("77000041", D3, "데스크삼");
            var found = Assert.Single(E("getMobilePatientInfo", new { jumin = D3, suname = "데스크삼" }));
            // DK01 is the wj_jinchal value InsertWj writes, returned as pDoctorCode.
            Assert.Equal("77000041|" + D3 + "|DK01", string.Join("|", found["chart"], found["jumin"], found["pDoctorCode"]));
            Assert.Empty(E("getMobilePatientInfo", new { jumin = D4 }));
            // Searching by jumin alone neither finds a chart nor writes an nmessage2 row.
            Assert.Equal(0, Scalar<int>($"SELECT COUNT(*) FROM nmessage2 WHERE msg2_jumin = {Enc(D4)}"));
            Assert.Empty(E("getMobilePatientInfo", new { jumin = D4, suname = "데스크사" }));
            // Adding a name makes the service run the qualification check: the reply is still
            // empty because there is no chart, but an nmessage2 row now holds yoyangkiho 12345678,
            // the name and type 11.
            Assert.Equal("12345678|데스크사|11", Row($"SELECT CONCAT_WS('|', msg2_yoyangkiho, msg2_suname, msg2_yuhyung) FROM nmessage2 WHERE msg2_jumin = {Enc(D4)}"));
        }

        [Fact]
        public void GetMobilePatientInfo_by_QR_gives_the_NHIS_person_with_or_without_chart_and_an_unknown_QR_is_an_error()
        {
            Clean(D4);
            var person = Assert.Single(E("getMobilePatientInfo", new { qrCode = "NHISQR-DESK-4" }));
            // Without a wj row the QR lookup still returns the person, with an empty chart and the
            // name and jumin from the lookup.
            Assert.Equal("|데스크사|" + D4, string.Join("|", person["chart"], person["suname"], person["jumin"]));
            InsertWj("77000061", D4, "데스크사");
            person = Assert.Single(E("getMobilePatientInfo", new { qrCode = "NHISQR-DESK-4" }));
            // Once a wj row exists, the same QR also gives the chart and the birthday built by
            // InsertWj.
            Assert.Equal("77000061|데스크사|" + D4 + "|19770404", string.Join("|", person["chart"], person["suname"], person["jumin"], person["birthday"]));
            Assert.Equal("유효하지 않은 QR 코드입니다.", (string)E("getMobilePatientInfo", new { qrCode = "NHISQR-NONE" })["error"]);
        }

        [Fact]
        public void GetMobilePatientCert_leaves_the_qualification_in_nmessage2_and_a_wrong_name_is_an_error()
        {
            Clean(D2);
            // A successful cert call replies with an empty JSON object; the result lives only in
            // nmessage2, where msg2_etc5 is still empty at this point.
            Assert.Equal("{}", E("getMobilePatientCert", new { chart = "77000051", jinchal = "DK01", jumin = D2, suname = "데스크이" }).ToString());
            Assert.Equal($"12345678|{Today}|1|DK01|77000051|데스크이||05|데스크부|1|20240101|11010||E0201",
                Row($"SELECT CONCAT_WS('|', msg2_yoyangkiho, msg2_ymd, msg2_saup, msg2_jinchal, msg2_chart, msg2_suname, msg2_etc5, msg2_yuhyung, msg2_sedaejunm, msg2_jongbl, msg2_asylmsym, msg2_protadminsym, msg2_disregprson1, msg2_disregprson3) FROM nmessage2 WHERE msg2_jumin = {Enc(D2)}"));
            Assert.Equal("수진자 성명이 일치하지 않습니다.", (string)E("getMobilePatientCert", new { jinchal = "DK01", jumin = D2, suname = "다른이름" })["error"]);
            // The call with the wrong name adds no second nmessage2 row.
            Assert.Equal(1, Scalar<int>($"SELECT COUNT(*) FROM nmessage2 WHERE msg2_jumin = {Enc(D2)}"));
        }

        [Fact]
        public void ReceiveMobilePatient_gives_an_unknown_person_the_next_free_chart_skipping_reserved_ones_with_bh_and_jd_rows()
        {
            Clean(D1);
            Sql("DELETE FROM wj WHERE wj_suname = '데스크예약'");
            // MAX over eight-digit strings gives the numeric maximum. If the table is empty, MAX
            // is null, TryParse fails and leaves next at 0, so next becomes 1.
            int.TryParse(Row("SELECT MAX(wj_chart) FROM wj WHERE wj_etc4 <> '1'"), out var next);
            next++;
            // For example, if the highest unreserved chart is 77000061, next becomes 77000062; the
            // two reserved rows take 77000062 and 77000063, so the reception must assign 77000064.
            Sql("INSERT INTO wj (wj_chart, wj_suname, wj_etc4) VALUES (@a, '데스크예약', '1'), (@b, '데스크예약', '1')", new { a = next.ToString("D8"), b = (next + 1).ToString("D8") });
            var chart = (next + 2).ToString("D8");
            try
            {
                // isConsented is false because Clean removed any piinformation row for D1.
                Assert.False((bool)E("receiveMobilePatient", Reception(D1, "데스크일"))["isConsented"]);
                Assert.Equal($"{chart}|데스크일|19770101|M|01|DK01|010-7701-0101|06234|1|{Today}",
                    Row($"SELECT CONCAT_WS('|', wj_chart, wj_csuname, wj_birthday, wj_sex, wj_kwamok, wj_jinchal, wj_hptel, wj_post, wj_ptseq, wj_fymd) FROM wj WHERE wj_jumin = {Enc(D1)}"));
                Assert.Equal($"11|{Today}|데스크일|1|01|1", Row("SELECT CONCAT_WS('|', bh_yuhyung, bh_chymd, bh_piboname, bh_jongbl, bh_kwange, bh_wjauto = (SELECT wj_auto FROM wj WHERE wj_chart = @chart)) FROM bh WHERE bh_chart = @chart", new { chart }));
                // The expected age is the current year minus 1977. Sayu must show both reasons and
                // the trimmed text joined with ", ".
                Assert.Equal($"DK01|1|0|0|M|{DateTime.Now.Year - 1977}|11|{Today}|진료, 예방접종, 두통|H|1|C",
                    Row("SELECT CONCAT_WS('|', jd_jinchal, jd_saup, jd_check, jd_boryu, jd_sex, jd_nai, jd_yuhyung, jd_chymd, jd_sayu, jd_gongsang, jd_etc21, jd_etc24) FROM jd WHERE jd_chart = @chart AND jd_ymd = @t", new { chart, t = Today }));
            }
            finally { Clean(D1); Sql("DELETE FROM wj WHERE wj_suname = '데스크예약'; DELETE FROM jd WHERE jd_chart = @chart", new { chart }); }
        }

        [Fact]
        public void ReceiveMobilePatient_reuses_the_known_wj_and_bh_and_a_second_reception_is_refused_until_cancelled()
        {
            Clean(D3);
            InsertWj("77000041", D3, "데스크삼");
            // Two bh rows with different dates and types, plus a piinformation row with Chk1 'T',
            // which makes the reception report consent.
            Sql($@"INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung, bh_jongbl) VALUES ('77000041','20240101','11','2'), ('77000041','20240301','05','1');
INSERT INTO piinformation (pi_yoyangkiho, pi_jumin, pi_chk1) VALUES ('12345678', {Enc(D3)}, 'T')");
            Assert.True((bool)E("receiveMobilePatient", Reception(D3, "데스크삼"))["isConsented"]);
            // One wj row and two bh rows: a known patient gets neither a new chart nor a new bh
            // row.
            Assert.Equal("1|2", Row($"SELECT CONCAT_WS('|', (SELECT COUNT(*) FROM wj WHERE wj_jumin = {Enc(D3)}), (SELECT COUNT(*) FROM bh WHERE bh_chart = '77000041'))"));
            Assert.Equal("11|20240101||", Row("SELECT CONCAT_WS('|', jd_yuhyung, jd_chymd, jd_gongsang, jd_etc24) FROM jd WHERE jd_chart = '77000041'"));
            var again = E("receiveMobilePatient", Reception(D3, "데스크삼"));
            // The first jd row still has jd_check '0', so the repeat is refused and the reply
            // carries both an error message and a code.
            Assert.Equal("이미 접수가 되어있습니다.|IsJdExists", again["error"] + "|" + again["code"]);
            // After jd_check is set to '2', the next reception succeeds and adds a second jd row
            // for the chart.
            Sql("UPDATE jd SET jd_check = '2' WHERE jd_chart = '77000041'");
            Assert.Null(E("receiveMobilePatient", Reception(D3, "데스크삼"))["error"]);
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM jd WHERE jd_chart = '77000041'"));
        }

        [Fact]
        public void ReceiveMobilePatient_of_type_05_adds_a_bh_for_another_medical_aid_and_marks_nmessage2_accepted()
        {
            Clean(D2);
            InsertWj("77000051", D2, "데스크이");
            // A single bh row of type 05 with bh_jongbl '2' makes the reception add a row with
            // bh_jongbl '1'.
            Sql("INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung, bh_saupkiho, bh_jongbl) VALUES ('77000051','20240101','05','11010','2')");
            Assert.Null(E("receiveMobilePatient", Reception(D2, "데스크이"))["error"]);
            Assert.Equal($"{Today}|11010|1|20240101||05", Row("SELECT CONCAT_WS('|', bh_chymd, bh_saupkiho, bh_jongbl, bh_okymd, bh_jungno, bh_kwange) FROM bh WHERE bh_chart = '77000051' AND bh_jongbl = '1'"));
            Assert.Equal($"05|{Today}|E", Row("SELECT CONCAT_WS('|', jd_yuhyung, jd_chymd, jd_gongsang) FROM jd WHERE jd_chart = '77000051'"));
            // Clean removed nmessage2 for D2, so the reception itself must create the row and mark
            // msg2_etc5 "Y".
            Assert.Equal("Y", Row($"SELECT msg2_etc5 FROM nmessage2 WHERE msg2_jumin = {Enc(D2)}"));
        }

        [Fact]
        public void MobilePatientConsent_is_checked_per_institution_when_Setup137_is_on_and_saved_with_the_sign_and_latest_form()
        {
            Clean(D4, D1);
            // An ilbanform INSERT without a column list needs exactly one value per column, in
            // table order: code, dup and xml.
            Sql("DELETE FROM ilbanform WHERE form_code = 'DESKF'; INSERT INTO ilbanform VALUES ('DESKF', 990001, '<a/>'), ('DESKF', 990002, '<b/>')");
            // Setup137 is a static shared by all tests, so the old value is saved here and
            // restored in finally.
            var setup = modCommon.WSREC.Setup137;
            try
            {
                modCommon.WSREC.Setup137 = "Y";
                Assert.False((bool)E("checkMobilePatientConsentDto", new { doctorCode = "DK01", jumin = D4 })["isConsented"]);
                Assert.True((bool)E("saveMobilePatientConsentDto", new { doctorCode = "DK01", jumin = D4, suname = "데스크사", signImageBuffer = new byte[] { 1, 2, 3 }, @private = true, marketing = false })["isConsented"]);
                // The saved row takes the ilbanform row with the higher dup (990002 and '<b/>'),
                // maps private and marketing to T and F, and keeps the signature bytes unchanged.
                Assert.Equal($"1|{Today}|데스크사|본인|[clickdesk]|클릭병원|T|F|1|DESKF|990002|<b/>|010203",
                    Row($"SELECT CONCAT_WS('|', pi_saup, pi_ymd, pi_suname, pi_relationship, pi_username, pi_hospital, pi_chk1, pi_chk2, pi_etc2, pi_etc3, pi_etc4, pi_xml, HEX(pi_sign)) FROM piinformation WHERE pi_yoyangkiho = '12345678' AND pi_jumin = {Enc(D4)}"));
                Assert.True((bool)E("checkMobilePatientConsentDto", new { doctorCode = "DK01", jumin = D4 })["isConsented"]);
                modCommon.WSREC.Setup137 = "N";
                // With Setup137 "N", D1 is reported as consented even though Clean removed any
                // consent row for D1.
                Assert.True((bool)E("checkMobilePatientConsentDto", new { doctorCode = "DK01", jumin = D1 })["isConsented"]);
            }
            finally { modCommon.WSREC.Setup137 = setup; }
        }

        [Fact]
        public void FetchHealthCheckUpList_gives_the_persons_checkup_targets_and_an_unknown_person_is_an_error()
        {
            var list = E("fetchHealthCheckUpList", new { doctorCode = "DK01", jumin = D4, suname = "데스크사" })["gumjinList"];
            Assert.Equal("01 일반건강검진, 35 간암검진", string.Join(", ", list.Select(g => g["code"] + " " + g["name"])));
            var sent = JArray.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString("http://127.0.0.1:3100/_log")).Last(r => (string)r["path"] == "/nhis/checkup")["body"];
            Assert.Equal($"{D4}|데스크사|{Today}", string.Join("|", sent["jumin"], sent["suname"], sent["ymd"]));
            // A person with no checkup result gives an error object instead of a list.
            Assert.Equal("검진 대상 조회 결과가 없습니다.", (string)E("fetchHealthCheckUpList", new { doctorCode = "DK01", jumin = "7799991234567", suname = "없음" })["error"]);
        }
    }
}
