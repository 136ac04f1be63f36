using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Services;
using ConvenientLib.Compressions.Utils;
using cspModCommon;
using SocketIOLib.ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;
using Newtonsoft.Json.Linq;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    public class WebAppWriteTests
    {
        private const string Room = "room-web-write", Nurse = "webw-nurse";
        private static string Day(int days) => DateTime.Now.AddDays(days).ToString("yyyyMMdd");
        private static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        private static void Clean(params string[] c) => Sql(@"DELETE ich FROM ich JOIN it ON ch_itauto = it_auto WHERE it_chart IN @c;
DELETE FROM it WHERE it_chart IN @c; DELETE FROM bsh WHERE bsh_chart IN @c; DELETE FROM vs WHERE vs_chart IN @c;
DELETE FROM nstpr WHERE ntpr_chart IN @c; DELETE FROM gd03 WHERE gd_chart IN @c;
DELETE FROM tnote_item WHERE tnote_id IN (SELECT id FROM tnote WHERE chart IN @c); DELETE FROM tnote WHERE chart IN @c;
DELETE FROM cslog WHERE log_userid LIKE 'webw-%'", new { c });

        private static void Admit(string chart, string ibymd, string bscode) => Sql(@"
INSERT INTO it (it_chart, it_ibymd, it_suname, it_birthday, it_sex, it_gubun, it_teymd) VALUES (@chart, @ibymd, CONCAT('환자', @chart), '19500101', 'M', '1', '');
INSERT INTO ich (ch_itauto, ch_saup, ch_yuhyung, ch_startymd, ch_endymd, ch_jabo) VALUES (LAST_INSERT_ID(), '1', '11', @ibymd, '', '0');
INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_time, bsh_bscode, bsh_jinchal) VALUES (@chart, @ibymd, @ibymd, '0900', @bscode, 'WWD')",
            new { chart, ibymd, bscode });

        private static long VsAuto(string chart, string time) =>
            Scalar<long>("SELECT vs_auto FROM vs WHERE vs_chart = @chart AND vs_time = @time", new { chart, time });

        private static int Logs(string table, string kind) => Scalar<int>(
            "SELECT COUNT(*) FROM cslog WHERE log_table = @table AND log_kind = @kind AND log_userid = @Nurse", new { table, kind, Nurse });

        [Fact]
        public void GetVitalSigns_lists_the_period_newest_first_with_BMI_and_only_filled_details()
        {
            Clean("WW01");
            Sql(@"INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_nurse, vs_hulap1, vs_hulap2, vs_maekbak, vs_weight, vs_height, vs_etc4, vs_dc) VALUES
('WW01', @a, '0800', '간호1', '80', '120', '', '70', '175', '메모', '0'), ('WW01', @b, '0900', '간호2', '', '', '72', '', '', '', '0'),
('WW01', @b, '1000', '간호3', '', '', '99', '', '', '', '1'), ('WW01', @c, '0900', '간호4', '', '', '60', '', '', '', '0')",
                new { a = Day(-2), b = Day(-1), c = Day(-10) });

            var result = Get<IGetVitalSignsService>().GetVitalSigns(new GetVitalSignsDto { ChartNo = "WW01", StartYmd = Day(-5), EndYmd = Day(0), Count = 10 });

            Assert.Equal(new[] { "간호2", "간호1" }, result.Select(v => v.ManagerName));
            Assert.Equal(new[] { "맥박:72" }, result[0].Details.Select(d => $"{d.Title}:{d.Value}"));
            Assert.Equal(new[] { "최저혈압:80", "최고혈압:120", "체중:70", "신장:175", "BMI:22.9", "비고:메모" },
                result[1].Details.Select(d => $"{d.Title}:{d.Value}"));
            Assert.Equal(2, result[1].Details.Last().SpanCount);
            Assert.Equal($"{DateTime.Now.AddDays(-2):yyyy-MM-dd} 08:00", result[1].WriteDateFullText);
        }

        [Fact]
        public void GetVssOfDay_returns_the_days_rows_and_DeleteVs_marks_a_row_deleted()
        {
            Clean("WW02");
            Sql(@"INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_hulap2, vs_maekbak, vs_dc) VALUES
('WW02', @d, '0800', '120', '70', '0'), ('WW02', @d, '0900', '', '80', '0'), ('WW02', @d, '1000', '', '90', '1'), ('WW02', @y, '0800', '', '50', '0')",
                new { d = Day(0), y = Day(-1) });
            var vs = Get<IVsService>();

            var day = vs.GetVssOfDay(new GetVssOfDayDto { ChartNo = "WW02", Ymd = Day(0) });
            Assert.Equal(new[] { "0900:80", "0800:70" }, day.Select(v => $"{v.Time}:{v.Maekbak}"));
            Assert.Equal("120", day[1].Hulap2);

            var auto = VsAuto("WW02", "0900");
            Assert.True(vs.DeleteVs(new DeleteVsDto { VsAuto = (int)auto, UserId = Nurse, Ymd = Day(0) }).Success);
            Assert.Equal(Nurse, Scalar<string>("SELECT vs_dcuser FROM vs WHERE vs_auto = @auto AND vs_dc = '1'", new { auto }));
            Assert.Equal("0800", vs.GetVssOfDay(new GetVssOfDayDto { ChartNo = "WW02", Ymd = Day(0) }).Single().Time);
        }

        [Fact]
        public void SaveVssOfDay_inserts_new_rows_with_the_admission_updates_changed_rows_fills_the_days_nstpr_and_logs()
        {
            Clean("WW03");
            Admit("WW03", Day(-3), "W7Z010101");
            Sql(@"INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_hulap1, vs_hulap2, vs_maekbak, vs_weight, vs_height, vs_dc) VALUES
('WW03', @d, '0800', '80', '120', '', '60', '160', '0'), ('WW03', @d, '0900', '', '', '70', '', '', '0')", new { d = Day(0) });
            long r1 = VsAuto("WW03", "0800"), r2 = VsAuto("WW03", "0900");
            Connect<ISockIOWebAppService>(Room);

            var ack = Emit("/web-app", Room, "saveVssOfDay", new
            {
                chartNo = "WW03", ymd = Day(0), userId = Nurse,
                vss = new object[]
                {
                    new { auto = 0, time = "1000", nurse = "간호", hulap1 = "70", hulap2 = "110", weight = "70", height = "175" },
                    new { auto = 0, time = "", maekbak = "88" },
                    new { auto = 0, time = "1100", nurse = "간호" },
                    new { auto = r1, time = "0800", hulap1 = "80", hulap2 = "130", weight = "60", height = "160" },
                    new { auto = r2, time = "0900", maekbak = "70" },
                }
            });

            Assert.Equal("True|1|1|", $"{ack["success"]}|{ack["newCount"]}|{ack["updateCount"]}|{ack["message"]}");
            Assert.Equal(3, Scalar<int>("SELECT COUNT(*) FROM vs WHERE vs_chart = 'WW03'"));
            Assert.Equal($"1|11|W7Z010101|WWD|환자WW03|{Day(-3)}|{Nurse}|22.9|0", Scalar<string>(@"SELECT CONCAT_WS('|', vs_saup, vs_yuhyung,
vs_bscode, vs_jinchal, vs_suname, vs_ibymd, vs_username, vs_bmi, vs_dc) FROM vs WHERE vs_chart = 'WW03' AND vs_time = '1000'"));
            Assert.Equal("130|23.4", Scalar<string>("SELECT CONCAT(vs_hulap2, '|', vs_bmi) FROM vs WHERE vs_auto = @r1", new { r1 }));
            Assert.Equal($"4|환자WW03|W7Z010101|130|80|0800|70|110|70|1000", Scalar<string>(@"SELECT CONCAT_WS('|', ntpr_ibterm, ntpr_suname,
ntpr_bscode, ntpr_bphigh1, ntpr_bplow1, ntpr_vstime1, ntpr_pulse2, ntpr_bphigh3, ntpr_bplow3, ntpr_vstime3) FROM nstpr WHERE ntpr_chart = 'WW03' AND ntpr_ymd = @d",
                new { d = Day(0) }));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { Logs("vs", "INSERT"), Logs("vs", "UPDATE"), Logs("nstpr", "INSERT") });
            Assert.Equal($"AND vs_auto = {VsAuto("WW03", "1000")}|AND vs_auto = {r1}", Scalar<string>(@"SELECT GROUP_CONCAT(log_where ORDER BY log_kind SEPARATOR '|')
FROM cslog WHERE log_table = 'vs' AND log_userid = @Nurse", new { Nurse }));
        }

        [Fact]
        public void SaveVssOfDay_with_nothing_changed_saves_nothing_a_change_updates_the_days_nstpr_row_and_no_admission_is_refused()
        {
            Clean("WW04", "WW05");
            Admit("WW04", Day(-1), "W7Z010102");
            Sql(@"INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_maekbak, vs_dc) VALUES ('WW04', @d, '0800', '70', '0');
INSERT INTO nstpr (ntpr_chart, ntpr_ymd, ntpr_pulse1, ntpr_erorder1) VALUES ('WW04', @d, '1', '지시')", new { d = Day(0) });
            var r1 = VsAuto("WW04", "0800");
            Connect<ISockIOWebAppService>(Room);
            object Save(string chart, long auto, string pulse) => new
            {
                chartNo = chart, ymd = Day(0), userId = Nurse, vss = new[] { new { auto, time = "0800", maekbak = pulse } }
            };

            var none = Emit("/web-app", Room, "saveVssOfDay", Save("WW04", r1, "70"));
            Assert.Equal("False|0|0|저장된 항목이 없습니다.", $"{none["success"]}|{none["newCount"]}|{none["updateCount"]}|{none["message"]}");
            Assert.Equal("1", Scalar<string>("SELECT ntpr_pulse1 FROM nstpr WHERE ntpr_chart = 'WW04'"));

            Assert.Equal(1, (int)Emit("/web-app", Room, "saveVssOfDay", Save("WW04", r1, "75"))["updateCount"]);
            Assert.Equal("1|75|지시", Scalar<string>("SELECT CONCAT_WS('|', COUNT(*), MAX(ntpr_pulse1), MAX(ntpr_erorder1)) FROM nstpr WHERE ntpr_chart = 'WW04'"));
            Assert.Equal(1, Logs("nstpr", "UPDATE"));

            var refused = Emit("/web-app", Room, "saveVssOfDay", Save("WW05", 0, "75"));
            Assert.Equal("해당 환자는 입원정보가 없습니다.", (string)refused["error"]);
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM vs WHERE vs_chart = 'WW05'"));
        }

        [Fact]
        public void GetWards_lists_admitted_patients_per_room_of_a_ward_nurses_wards_and_later_pages_come_from_the_cache()
        {
            Clean("WW11", "WW12", "WW13", "WW14");
            Sql(@"DELETE FROM bscode WHERE bs_code LIKE 'W7%'; DELETE FROM member WHERE mem_id IN ('webw-nurse', 'webw-doc'); DELETE FROM doctor WHERE doctor_code = 'WWD';
INSERT INTO bscode (bs_code, bs_name, bs_ward) VALUES ('W7W', '7병동', '7707'), ('W7W0101', '701호', ''), ('W7W0102', '702호', ''), ('W7X', '8병동', '7708');
INSERT INTO member (mem_id, mem_name, mem_bu, mem_jinchal) VALUES ('webw-nurse', '간호사', '11', '7707'), ('webw-doc', '의사', '01', '');
INSERT INTO doctor (doctor_code, doctor_ymd, doctor_name, doctor_myung) VALUES ('WWD', '20000101', '박주치', '내과');");
            Admit("WW11", Day(-5), "W7W010101");
            Admit("WW13", Day(-5), "W7W010102");
            Admit("WW12", Day(-5), "W7W010201");
            Admit("WW14", Day(-5), "W7X010101");
            var wards = Get<IGetWardsService>();
            string Show(GetWardsResult r) => string.Join(";", r.Select(w => string.Join(",", w.Patients.Select(p => $"{p.Chart}/{p.Bed}"))));

            var page1 = wards.GetWards(new GetWardsDto { UserId = Nurse, Page = 1, PageStartIndex = 0, Count = 1 });
            Assert.Equal("WW11/01,WW13/02", Show(page1));
            var p = page1[0].Patients[0];
            Assert.Equal($"환자WW11|M|{DateTime.Now.Year - 1950}|박주치", $"{p.Name}|{p.Gender}|{p.Age}|{p.PcpName}");

            Sql("UPDATE it SET it_gubun = '2', it_teymd = @y WHERE it_chart = 'WW12'", new { y = Day(-1) });
            Assert.Equal("WW12/01", Show(wards.GetWards(new GetWardsDto { UserId = Nurse, Page = 2, PageStartIndex = 1, Count = 1 })));
            Assert.Equal("WW11/01,WW13/02", Show(wards.GetWards(new GetWardsDto { UserId = Nurse, Page = 1, Count = 10 })));

            var all = Show(wards.GetWards(new GetWardsDto { UserId = "webw-doc", Page = 1, Count = 1000 }));
            Assert.Contains("WW11/01,WW13/02", all);
            Assert.Contains("WW14/01", all);
            Assert.Equal("", Show(wards.GetWards(new GetWardsDto { UserId = Nurse, Page = 2, PageStartIndex = 1, Count = 1 })));
        }

        [Fact]
        public void SaveTnote_stores_a_note_with_compressed_pages_that_GetTnoteItems_and_GetTnoteHistories_read_back()
        {
            Clean("WW21");
            var tnote = Get<ITnoteService>();
            var saved = tnote.SaveTnote(new SaveTnoteDto
            {
                ChartNo = "WW21", Ymd = Day(0), Kind = "1", UserId = Nurse,
                Data = new List<SaveTnoteItem> { new SaveTnoteItem { Page = 1, Image = B64("page-1") }, new SaveTnoteItem { Page = 2, Image = B64("page-2") } }
            });
            Assert.True(saved.Success);
            Assert.Equal(2, saved.SaveCount);

            var stored = Scalar<byte[]>("SELECT image FROM tnote_item JOIN tnote ON tnote.id = tnote_id WHERE chart = 'WW21' AND page = 1");
            Assert.Equal(new byte[] { 0x1f, 0x8b }, stored.Take(2));
            Assert.Equal(B64("page-1"), GZipUtils.Decompress(stored));

            var items = tnote.GetTnoteItems(new GetTnoteItemsDto { ChartNo = "WW21", Ymd = Day(0), Kind = "1", UserId = Nurse });
            Assert.Equal(Nurse, items.UserId);
            Assert.Equal(new[] { $"1:{B64("page-1")}", $"2:{B64("page-2")}" }, items.Items.Select(i => $"{i.Page}:{i.Image}"));

            var history = tnote.GetHistories(new GetTnoteHistoriesDto { ChartNo = "WW21" }).Histories.Single();
            Assert.Equal($"{items.TnoteId}|{Day(0)}|1|{Nurse}", $"{history.TnoteId}|{history.Ymd}|{history.Kind}|{history.UserId}");
            Assert.Equal($"AND tnote_id = {items.TnoteId} AND page IN (1,2)", Scalar<string>(
                "SELECT log_where FROM cslog WHERE log_table = 'tnote_item' AND log_kind = 'INSERT' AND log_userid = @Nurse", new { Nurse }));
            Assert.Equal(1, Logs("tnote", "INSERT"));
        }

        [Fact]
        public void SaveTnote_again_updates_changed_pages_drops_pages_past_the_last_adds_new_ones_and_DeleteTnote_removes_the_note()
        {
            Clean("WW22");
            var tnote = Get<ITnoteService>();
            SaveTnoteDto Dto(params SaveTnoteItem[] data) => new SaveTnoteDto { ChartNo = "WW22", Ymd = Day(0), Kind = "2", UserId = Nurse, Data = data.ToList() };
            SaveTnoteItem Page(int page, string text, bool changed) => new SaveTnoteItem { Page = page, Image = B64(text), IsChanged = changed };
            string Pages() => string.Join(",", tnote.GetTnoteItems(new GetTnoteItemsDto { ChartNo = "WW22", Ymd = Day(0), Kind = "2", UserId = Nurse })
                .Items.Select(i => $"{i.Page}:{Encoding.UTF8.GetString(Convert.FromBase64String(i.Image))}"));

            tnote.SaveTnote(Dto(Page(1, "a", false), Page(2, "b", false), Page(3, "c", false)));
            Assert.Equal(1, tnote.SaveTnote(Dto(Page(1, "A", true), Page(2, "x", false))).SaveCount);
            Assert.Equal("1:A,2:b", Pages());
            Assert.Equal(1, tnote.SaveTnote(Dto(Page(1, "A", false), Page(2, "b", false), Page(3, "d", false))).SaveCount);
            Assert.Equal("1:A,2:b,3:d", Pages());
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tnote WHERE chart = 'WW22'"));
            Assert.Equal(new[] { 2, 2 }, new[] { Logs("tnote", "UPDATE"), Logs("tnote_item", "DELETE") + Logs("tnote_item", "UPDATE") });
            Assert.True(tnote.SaveTnote(Dto()).Success);
            Assert.Equal("", Pages());

            var delete = new DeleteTnoteDto { ChartNo = "WW22", Ymd = Day(0), Kind = "2", UserId = Nurse };
            var deleted = tnote.DeleteTnote(delete);
            Assert.Equal("True|삭제되었습니다.", $"{deleted.Success}|{deleted.Message}");
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM tnote_item WHERE tnote_id IN (SELECT id FROM tnote WHERE chart = 'WW22')")
                + Scalar<int>("SELECT COUNT(*) FROM tnote WHERE chart = 'WW22'"));
            var again = tnote.DeleteTnote(delete);
            Assert.Equal("False|삭제할 데이터가 없습니다.", $"{again.Success}|{again.Message}");
        }

        [Fact]
        public void Reading_period_clips_list_requests_to_the_accounts_days_and_refuses_older_day_requests()
        {
            Clean("WW31");
            var m = Day(-60).Substring(0, 6);
            Sql($@"CREATE TABLE IF NOT EXISTS ch{m} LIKE ch_template; CREATE TABLE IF NOT EXISTS la{m} LIKE la_template;
INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_maekbak, vs_dc) VALUES ('WW31', @a, '0800', '70', '0'), ('WW31', @b, '0800', '80', '0');
INSERT INTO gd03 (gd_chart, gd_ymd, gd_weibgu, gd_dc) VALUES ('WW31', @c, '1', '0'), ('WW31', @d, '1', '0')",
                new { a = Day(-40), b = Day(-5), c = Day(-60), d = Day(-100) });
            var cache = Get<ICacheService>();
            var users = Get<IHsUserService>();
            var user = users.User;
            var useReading = modCommon.WSREC.UseReading;
            try
            {
                modCommon.WSREC.UseReading = true;
                cache.RemoveCache(CacheKeys.ReadingSettings);
                users.SetUser(new HsUser { Id = "u-1001", UserId = "clickhs" });
                Connect<ISockIOWebAppService>(Room);
                object Range(string ymd) => new { chartNo = "WW31", startYmd = ymd, endYmd = Day(0), pageStartIndex = 0, count = 10 };

                Assert.Equal(new[] { Day(-5) }, Emit("/web-app", Room, "getVitalSigns", Range(Day(-100)))
                    .Select(v => ((string)v["writeDateFullText"]).Substring(0, 10).Replace("-", "")));
                Assert.Equal(30, cache.GetCache<WebAppSettingsReadingDto>(CacheKeys.ReadingSettings).CommonDays);
                Assert.Single(Emit("/web-app", Room, "getLabs", Range(Day(-120))));

                var old = Emit("/web-app", Room, "getVssOfDay", new { chartNo = "WW31", ymd = Day(-31) });
                Assert.Equal("열람 권한이 없습니다.|reading", $"{old["error"]}|{old["code"]}");
                Assert.Equal(JTokenType.Array, Emit("/web-app", Room, "getVssOfDay", new { chartNo = "WW31", ymd = Day(-29) }).Type);
            }
            finally
            {
                modCommon.WSREC.UseReading = useReading;
                cache.RemoveCache(CacheKeys.ReadingSettings);
                users.SetUser(user);
            }
        }

        [Fact]
        public void PatientInfoService_reads_certification_notes_pt_progress_scans_images_and_the_observation_chart()
        {
            Sql(@"DELETE FROM member WHERE mem_id = 'webw-pi'; DELETE FROM progressnote WHERE prog_chart = 'WW41'; DELETE FROM ptprogress WHERE pp_chart = 'WW41';
DELETE FROM emrf WHERE emrf_ecfauto IN (SELECT ecf_auto FROM emrchartforms WHERE ecf_chart = 'WW41'); DELETE FROM emrchartforms WHERE ecf_chart = 'WW41';
DELETE FROM nstpr WHERE ntpr_chart = 'WW41';
INSERT INTO member (mem_id, mem_pw, mem_name) VALUES ('webw-pi', SHA2('pw1234', 256), '정간호');
INSERT INTO progressnote (prog_chart, prog_ymd, prog_time, prog_yuhyung, prog_progress, prog_username, prog_dc) VALUES
('WW41', @d, '0830', '11', '두통 호전', 'webw-pi', '0'), ('WW41', @d, '0900', '11', '기침', 'webw-pi', '0'), ('WW41', @d, '1000', '11', '두통 심함', 'webw-pi', '1');
INSERT INTO ptprogress (pp_chart, pp_ymd, pp_yscode, pp_ysmyung, pp_progress, pp_opername) VALUES ('WW41', @d, 'MM010', '온열치료', '통증 감소', '김치료');
INSERT INTO emrchartforms (ecf_chart, ecf_ymd, ecf_mrfcode, ecf_mrfname, ecf_etc2) VALUES ('WW41', @d, 'F1', '서식', ''), ('WW41', @d, 'S1', '동의서 스캔', 'SCAN');
INSERT INTO emrf (emrf_ecfauto, emrf_mrfcode, emrf_dup, emrf_image) SELECT ecf_auto, 'S1', 1, @img FROM emrchartforms WHERE ecf_chart = 'WW41' AND ecf_etc2 = 'SCAN';
INSERT INTO nstpr (ntpr_chart, ntpr_ymd, ntpr_ibterm, ntpr_bphigh1, ntpr_bplow1, ntpr_vstime1, ntpr_glucose1, ntpr_glucosetime1) VALUES ('WW41', @d, 3, '130', '80', '0800', '110', '0730')",
                new { d = Day(0), img = GZipUtils.Compress(B64("scan-1")) });
            var pi = Get<IPatientInfoService>();
            string d = $"{DateTime.Now:yyyy-MM-dd}";

            var ok = pi.GetCertification(new CertificationDto { LocalId = "webw-pi", Password = "pw1234" });
            var no = pi.GetCertification(new CertificationDto { LocalId = "webw-pi", Password = "x" });
            Assert.Equal("success|정간호|unauthorized|계정 권한이 없습니다.", $"{ok.Status}|{ok.Name}|{no.Status}|{no.Message}");

            var note = pi.GetProgressNotes(new GetProgressNotesDto { ChartNo = "WW41", SearchWords = new List<string> { "두통" }, StartYmd = Day(0), EndYmd = Day(0), Count = 10 }).Single();
            Assert.Equal($"{d} 08:30|건강보험|두통 호전|정간호", $"{note.WriteDateFullText}|{note.TypeName}|{note.Detail}|{note.Writer}");
            var pt = pi.GetPtProgresses(new GetPtProgressDto { ChartNo = "WW41", SearchWords = new List<string>(), StartYmd = Day(0), EndYmd = Day(0), Count = 10 }).Single();
            Assert.Equal($"MM010|온열치료|통증 감소|김치료|{d}", $"{pt.Code}|{pt.Name}|{pt.Content}|{pt.ManagerName}|{pt.WriteDateFullText}");

            var scan = pi.GetScans(new GetScanDto { ChartNo = "WW41", StartYmd = Day(0), EndYmd = Day(0), Count = 10 }).Single();
            Assert.Equal($"S1|동의서 스캔|{d}", $"{scan.Code}|{scan.Name}|{scan.WriteDateShortText}");
            var image = pi.GetScanImages(new GetScanImageDto { Id = scan.Id, Code = "S1", Count = 10 }).Single();
            Assert.Equal($"{scan.Id}_1|{B64("scan-1")}", $"{image.Id}|{image.Image}");

            var chart = pi.GetObservationChart(new GetObservationChartDto { ChartNo = "WW41", StartYmd = Day(0), EndYmd = Day(0), Count = 10 }).Single();
            var vs = chart.VsList[0];
            Assert.Equal($"{d}|3|130|80|08:00|110|07:30", $"{chart.ShortDateText}|{chart.IbTerm}|{vs.HighBP}|{vs.LowBP}|{vs.MeasurementTime}|{chart.BstList[0].Value}|{chart.BstList[0].Time}");
        }

        [Fact]
        public void KcRepository_and_JyRepository_read_their_tables_newest_first()
        {
            var m = Day(0).Substring(0, 6);
            Sql($@"CREATE TABLE IF NOT EXISTS jy{m} LIKE jy_template; DELETE FROM jy{m} WHERE jy_chart = 'WW51'; DELETE FROM kc WHERE kc_chart = 'WW51';
INSERT INTO jy{m} (jy_chart, jy_ymd, jy_yscode, jy_dup, jy_dc) VALUES ('WW51', @d, 'A1', 2, '0'), ('WW51', @d, 'A0', 1, '0'), ('WW51', @d, 'X', 3, '1');
INSERT INTO kc (kc_chart, kc_ymd, kc_kctime) VALUES ('WW51', @y, '0900'), ('WW51', @d, '0800'), ('WW51', @d, '1000')", new { d = Day(0), y = Day(-1) });

            var kc = Get<IKcRepository>().FindAllDesc(new KcFindAllDescArgs { Chart = "WW51", Count = 10 });
            Assert.Equal(new[] { "1000", "0800", "0900" }, kc.Select(k => k.Kctime));
            var jy = Get<IJyRepository>().FindPrescriptions(new ArgsBase { Chart = "WW51", Symd = Day(-40), Eymd = Day(0), Count = 10 });
            Assert.Equal(new[] { "A0", "A1" }, jy.Select(j => j.Yscode));
        }
    }
}
