using System.Collections.Generic;
using System.Linq;
using ClickSocketDaemon.Services;
using SocketIOLib.WebApp.Dto;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    public class WebAppReadTests
    {
        const string Room = "room-web-read";

        static void Setup() => Sql("DELETE FROM doctor WHERE doctor_code IN ('WR1','WR2'); DELETE FROM member WHERE mem_id LIKE 'webr-%';" +
            "INSERT INTO doctor (doctor_code, doctor_ymd, doctor_name, doctor_myung, doctor_saup) VALUES ('WR1','20000101','김내과','내과1진료실','1'),('WR2','20000101','이한방','한방진료실','2');" +
            "INSERT INTO member (mem_id, mem_pw, mem_name, mem_bu, mem_part) VALUES ('webr-nurse', SHA2('pw1234',256), '박간호', '11', '3병동'),('webr-writer','','최기록','','')");

        static void CleanPatients(string prefix) => Sql("DELETE ich FROM ich JOIN it ON ch_itauto = it_auto WHERE it_chart LIKE @p; DELETE FROM it WHERE it_chart LIKE @p;" +
            "DELETE FROM bsh WHERE bsh_chart LIKE @p; DELETE FROM wj WHERE wj_chart LIKE @p; DELETE FROM bh WHERE bh_chart LIKE @p", new { p = prefix + "%" });

        static string Admit(string chart, string name, string birth, string bed, string endYmd = "") =>
            $"INSERT INTO wj (wj_chart, wj_suname, wj_birthday, wj_sex, wj_jinchal) VALUES ('{chart}','{name}','{birth}','M','WR1');" +
            $"INSERT INTO it (it_chart, it_ibymd) VALUES ('{chart}','20240301');" +
            $"INSERT INTO ich (ch_itauto, ch_yuhyung, ch_startymd, ch_endymd, ch_jabo) VALUES (LAST_INSERT_ID(),'11','20240301','{endYmd}','0');" +
            $"INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_time, bsh_bscode, bsh_jinchal) VALUES ('{chart}','20240301','20240301','0900','{bed}','WR1');";

        static string Txt(IEnumerable<ContentInfo> items) => string.Join(";", items.Select(i => $"{i.Title}:{i.Text}"));

        [Fact]
        public void WinAccountVerification_returns_the_member_and_each_saup_with_its_hanbang_flag_and_a_wrong_password_is_an_error()
        {
            Setup();
            Connect<ISockIOWebAppService>(Room);
            var ack = Emit("/web-app", Room, "winAccountVerification", new { userId = "webr-nurse", password = "pw1234" });
            Assert.Equal("박간호|11|3병동", $"{ack["name"]}|{ack["bu"]}|{ack["part"]}");
            var saups = ack["hanbangSaups"].ToDictionary(s => (string)s["saup"], s => (bool)s["isHanbang"]);
            Assert.False(saups["1"]);
            Assert.True(saups["2"]);
            var wrong = Emit("/web-app", Room, "winAccountVerification", new { userId = "webr-nurse", password = "pw12345" });
            Assert.Equal("계정 정보가 잘못됐습니다.", (string)wrong["error"]);
        }

        [Fact]
        public void GetPatient_returns_an_admitted_patient_with_the_latest_bed_and_insurance_and_an_error_when_not_admitted()
        {
            CleanPatients("WEBP");
            Sql(Admit("WEBP1", "웹환자", "19500505", "001020101") + Admit("WEBP2", "웹퇴원", "19500506", "001010101", "20240310") +
                "INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_time, bsh_bscode, bsh_jinchal) VALUES ('WEBP1','20240301','20240305','1000','001010101','WR2')");
            var itAuto = Scalar<long>("SELECT it_auto FROM it WHERE it_chart = 'WEBP1'");
            Connect<ISockIOWebAppService>(Room);
            var ack = Emit("/web-app", Room, "getPatient", new { chartNo = "WEBP1" });
            Assert.Equal($"{itAuto}|WEBP1|웹환자|M|19500505|WR2|20240301|1병동 101호|건강보험",
                string.Join("|", new[] { "id", "chartNo", "suName", "sex", "birthday", "jinchal", "ibYmd", "wardName", "yuhyungName" }.Select(k => (string)ack[k])));
            Assert.Equal("입원환자 정보를 찾을 수 없습니다.", (string)Emit("/web-app", Room, "getPatient", new { chartNo = "WEBP2" })["error"]);
        }

        [Fact]
        public void GetPatients_lists_inpatients_sorted_searched_and_paged_or_all_patients_with_their_latest_insurance()
        {
            Setup();
            CleanPatients("WEBR");
            Sql(Admit("WEBR01", "웹읽기다", "19310201", "001010102") + Admit("WEBR02", "웹읽기가", "19310202", "001010103") + Admit("WEBR03", "웹읽기나", "19310203", "001010101") +
                "INSERT INTO wj (wj_chart, wj_suname, wj_birthday, wj_sex, wj_jinchal) VALUES ('WEBR04','웹읽기라','19310204','F','WR2');" +
                "INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung) VALUES ('WEBR04','20230101','21'),('WEBR04','20240101','11'),('WEBR01','20240101','22')");
            var service = Get<IGetPatientService>();
            string Ib(string search, PatientSort sort, int start = 0, int count = 10) => string.Join(",", service.GetPatients(
                new GetPatientsDto { Weib = Weib.Ib, SearchString = search, Sort = sort, PageStartIndex = start, Count = count }).Select(p => p.ChartNo));
            Assert.Equal("WEBR03,WEBR01,WEBR02", Ib("웹읽기", PatientSort.BedNumber));
            Assert.Equal("WEBR02,WEBR03,WEBR01", Ib("웹읽기", PatientSort.PatientName));
            Assert.Equal("WEBR01,WEBR02,WEBR03", Ib("웹읽기", 0));
            Assert.Equal("WEBR02", Ib("웹읽기", 0, 1, 1));
            Assert.Equal("WEBR02", Ib("WEBR02", 0));
            Assert.Equal("WEBR03", Ib("19310203", 0));
            var ib = service.GetPatients(new GetPatientsDto { Weib = Weib.Ib, SearchString = "WEBR01", Count = 10 }).Single();
            Assert.Equal("1병동 101호|건강보험|내과1진료실", $"{ib.WardName}|{ib.YuhyungName}|{ib.JinchalName}");

            var all = service.GetPatients(new GetPatientsDto { SearchString = "웹읽기", Sort = PatientSort.PatientName, Count = 10 });
            Assert.Equal("WEBR01,WEBR04", string.Join(",", all.Select(p => p.ChartNo)));
            Assert.Equal("의료급여2종|건강보험", string.Join("|", all.Select(p => p.YuhyungName)));
            Assert.Equal("웹읽기라|F|19310204||한방진료실", $"{all[1].SuName}|{all[1].Sex}|{all[1].Birthday}|{all[1].IbYmd}|{all[1].JinchalName}");
        }

        static void InsertPrescriptions()
        {
            Sql("DELETE FROM dd WHERE dd_chart = 'WEBR05'; DELETE FROM hdd WHERE dd_chart = 'WEBR05';" +
                "INSERT INTO dd (dd_chart, dd_saup, dd_yuhyung, dd_ymd, dd_weibgu, dd_jinchal, dd_gubun, dd_dup, dd_hcode, dd_mcode, dd_code, dd_myung, dd_gupyeo, dd_mcseq, dd_ilto, dd_haesu, dd_chongto, dd_yongbup, dd_chim) VALUES " +
                string.Join(",", new[] {
                    "'20240312','1','WR1','C',1,'','','K297','위염','',0,'','','','',''", "'20240312','1','WR1','A',1,'','','N01','금식','',0,'','','','',''",
                    "'20240312','1','WR1','B',1,'03','10','A01','타이레놀','',0,'1.5','3','5','식후30분','호침'", "'20240312','1','WR1','B',2,'03','10','P01','묶음약','M',1,'1','1','1','',''",
                    "'20240312','1','WR1','B',3,'04','','P02','묶음주사','',2,'1','1','1','',''", "'20240312','1','WR1','B',4,'','','','원외 코멘트','',0,'','','','',''",
                    "'20240312','1','WR2','B',1,'09','','E01','CBC','',0,'1','1','1','',''", "'20240310','2','WR1','B',1,'04','','I01','주사','',0,'1','1','1','',''",
                    "'20240305','1','WR1','B',1,'03','10','A02','소화제','',0,'3','3','3','',''" }.Select(r => $"('WEBR05','1','11',{r})")) + ";" +
                "INSERT INTO hdd (dd_chart, dd_ymd, dd_saup, dd_weibgu, dd_yuhyung, dd_jinchal, dd_gubun, dd_dup, dd_code, dd_myung, dd_chim, dd_hyul1, dd_hyul2) VALUES " +
                "('WEBR05','20240312','2','1','11','WR2','B',1,'H01','침술','호침','WRH1','WRH2');" +
                "DELETE FROM hhy WHERE hy_code LIKE 'WRH%'; INSERT INTO hhy (hy_code, hy_myung) VALUES ('WRH1','합곡'),('WRH2','족삼리')");
        }

        static GetPrescriptionsResult Prescriptions(PrescriptionCondition condition = null, int weib = 0, int start = 0, int count = 10, string saup = "1") =>
            Get<IGetPrescriptionsService>().GetPrescriptions(new GetPrescriptionsDto { ChartNo = "WEBR05", Saup = saup, StartYmd = "20240301", EndYmd = "20240331", Condition = condition, Weib = weib, PageStartIndex = start, Count = count });

        [Fact]
        public void GetPrescriptions_pages_by_day_groups_by_room_and_types_each_order()
        {
            Setup();
            InsertPrescriptions();
            var result = Prescriptions(count: 2);
            Assert.Equal("20240312|1|1|11|WR1,20240312|1|1|11|WR2,20240310|1|2|11|WR1", string.Join(",", result.Select(p => p.Id)));
            var first = result[0];
            Assert.Equal("일자:2024-03-12;외/입:입원;유형:건강보험;진료실:내과1진료실", Txt(first.Headers));
            Assert.Equal("외래", result[2].Headers[1].Text);
            Assert.Equal("K297 위염|N01 금식", $"{first.Diagnosises.Single().Code} {first.Diagnosises[0].Name}|{first.MedicalNotes.Single().Code} {first.MedicalNotes[0].Name}");
            Assert.Equal("RX,PackageRx,PackageInjection,ChargeComment", string.Join(",", first.Orders.Select(o => o.OrderType)));
            var rx = first.Orders[0];
            Assert.Equal("A01|타이레놀|1.5|3|5|식후30분|", $"{rx.Code}|{rx.Name}|{rx.DailyDose}|{rx.Frequency}|{rx.Day}|{rx.Yongbup}|{rx.Chim}");
            Assert.False(first.IsHanbang);
            Assert.Equal("20240305|1|1|11|WR1", Prescriptions(start: 2, count: 2).Single().Id);
        }

        [Fact]
        public void GetPrescriptions_filters_by_condition_and_weib_and_reads_hanbang_acupoints()
        {
            Setup();
            InsertPrescriptions();
            string Codes(GetPrescriptionsResult r) => string.Join(",", r.Select(p => $"{p.Id.Split('|')[0]}:" +
                string.Join("+", p.Diagnosises.Select(d => d.Code).Concat(p.MedicalNotes.Select(n => n.Code)).Concat(p.Orders.Select(o => o.Code)))));
            Assert.Equal("20240312:K297", Codes(Prescriptions(new PrescriptionCondition { Dis = true })));
            Assert.Equal("20240312:K297", Codes(Prescriptions(new PrescriptionCondition { Dis = true, Order = new OrdersOptions() })));
            Assert.Equal(Codes(Prescriptions()), Codes(Prescriptions(new PrescriptionCondition())));
            Assert.Equal("20240312:N01,20240312:E01", Codes(Prescriptions(new PrescriptionCondition { Note = true, Order = new OrdersOptions { Exam = true } })));
            Assert.Equal("20240312:P02,20240310:I01", Codes(Prescriptions(new PrescriptionCondition { Order = new OrdersOptions { Inject = true } })));
            Assert.Equal("20240312:A01+P01,20240305:A02", Codes(Prescriptions(new PrescriptionCondition { Order = new OrdersOptions { Oral = true } }, weib: 1)));
            var hanbang = Prescriptions(saup: "2").Single();
            var order = hanbang.Orders.Single();
            Assert.True(hanbang.IsHanbang);
            Assert.Equal("H01|호침|합곡|족삼리|", $"{order.Code}|{order.Chim}|{order.Hyul1}|{order.Hyul2}|{order.Hyul3}");
        }

        [Fact]
        public void GetFirstCharts_lists_written_fields_with_weib_filter()
        {
            Setup();
            Sql("DELETE FROM firstchart WHERE fc_chart = 'WEBR07';" +
                "INSERT INTO firstchart (fc_chart, fc_fymd, fc_time, fc_weibgu, fc_jinchal, fc_cc, fc_pi, fc_diag, fc_dc) VALUES " +
                "('WEBR07','20240315','0930','1','WR1','복통','','위염','0'),('WEBR07','20240310','1000','2','WR2','기침',' ','','0'),('WEBR07','20240312','1000','1','WR1','삭제','','','1')");
            var service = Get<IGetFirstChartsService>();
            var all = service.GetFirstCharts(new GetFirstChartsDto { ChartNo = "WEBR07", StartYmd = "20240301", EndYmd = "20240331", Count = 10 });
            Assert.Equal(2, all.Count);
            Assert.Equal(Scalar<long>("SELECT fc_auto FROM firstchart WHERE fc_chart = 'WEBR07' AND fc_fymd = '20240315'").ToString(), all[0].Id);
            Assert.Equal("2024-03-15 09:30|외/입:입원;진료실:내과1진료실|C/C:복통;DIAG:위염", $"{all[0].WriteDateFullText}|{Txt(all[0].Headers)}|{Txt(all[0].Details)}");
            var outpatient = service.GetFirstCharts(new GetFirstChartsDto { ChartNo = "WEBR07", StartYmd = "20240301", EndYmd = "20240331", Weib = 2, Count = 10 }).Single();
            Assert.Equal("외/입:외래;진료실:한방진료실|C/C:기침", $"{Txt(outpatient.Headers)}|{Txt(outpatient.Details)}");
        }

        [Fact]
        public void GetProgressNotes_and_GetNursingRecords_match_any_search_word_and_skip_deleted_rows()
        {
            Setup();
            Sql("DELETE FROM progressnote WHERE prog_chart = 'WEBR08'; DELETE FROM ns WHERE ns_chart = 'WEBR08';" +
                "INSERT INTO progressnote (prog_chart, prog_ymd, prog_time, prog_yuhyung, prog_progress, prog_username, prog_jinchal, prog_dc) VALUES " +
                "('WEBR08','20240315','1000','11','혈압 안정','webr-writer','WR1','0'),('WEBR08','20240314','0900','21','발열 지속','webr-writer','WR2','0')," +
                "('WEBR08','20240313','0800','11','기타 관찰','webr-writer','WR1','0'),('WEBR08','20240312','0800','11','혈압 삭제','webr-writer','WR1','1');" +
                "INSERT INTO ns (ns_chart, ns_ymd, ns_time, ns_nurse, ns_neyong1, ns_neyong2, ns_dc) VALUES " +
                "('WEBR08','20240315','0800','박간호','낙상 위험','침상 난간 올림','0'),('WEBR08','20240314','0800','박간호','통증','','0'),('WEBR08','20240313','0800','박간호','난간 삭제','','1')");
            GetProgressNotesResult Notes(params string[] words) => Get<IGetProgressNotesService>().GetProgressNotes(new GetProgressNotesDto
                { ChartNo = "WEBR08", SearchWords = words.ToList(), StartYmd = "20240301", EndYmd = "20240331", Count = 10 });
            Assert.Equal(3, Notes().Count);
            var notes = Notes("혈압", "발열");
            Assert.Equal("2024-03-15 10:00|건강보험|혈압 안정|최기록|김내과,2024-03-14 09:00|의료급여1종|발열 지속|최기록|이한방",
                string.Join(",", notes.Select(n => $"{n.WriteDateFullText}|{n.TypeName}|{n.Detail}|{n.Writer}|{n.DoctorName}")));

            GetNursingRecordsResult Records(params string[] words) => Get<IGetNursingRecordsService>().GetNursingRecords(new GetNursingRecordsDto
                { ChartNo = "WEBR08", SearchWords = words.ToList(), StartYmd = "20240301", EndYmd = "20240331", Count = 10 });
            Assert.Equal(2, Records().Count);
            var record = Records("난간").Single();
            Assert.Equal("2024-03-15 08:00|박간호|간호 문제:낙상 위험;간호 활동:침상 난간 올림",
                $"{record.WriteDateFullText}|{record.NurseName}|{string.Join(";", record.Details.Select(d => $"{d.Title}:{d.Detail}"))}");
            Assert.Equal("통증", Records("통증").Single().Details.Single().Detail);
        }

        [Fact]
        public void GetIOSheets_blanks_zero_amounts_and_GetInsulins_groups_by_day_with_the_first_writer_as_manager()
        {
            Setup();
            Sql("DELETE FROM nsiosheet WHERE io_chart = 'WEBR09'; DELETE FROM insulin WHERE is_chart = 'WEBR09';" +
                "INSERT INTO nsiosheet (io_chart, io_ymd, io_time, io_shift, io_nurse, io_in_index, io_in_diet_g, io_in_water, io_out_urine_freq, io_out_urine, io_etc3, io_dc) VALUES " +
                "('WEBR09','20240315','0930','D','박간호','일반식',300,200,3,450,'2','0'),('WEBR09','20240314','0930','D','박간호','',0,0,0,0,'','1');" +
                "INSERT INTO insulin (is_chart, is_ymd, is_time, is_yscode, is_myung, is_part, is_volume, is_blood, is_inuser, is_dc) VALUES " +
                "('WEBR09','20240315','1200','RI','휴물린','복부','6','220','webr-nurse','0'),('WEBR09','20240315','0800','RI','휴물린','복부','4','180','webr-writer','0')," +
                "('WEBR09','20240314','0800','RI','휴물린','팔','2','150','webr-nurse','0'),('WEBR09','20240313','0800','RI','휴물린','팔','2','150','webr-nurse','1')");
            var io = Get<IGetIOSheetsService>().GetIOSheets(new GetIOSheetsDto { ChartNo = "WEBR09", StartYmd = "20240301", EndYmd = "20240331", Count = 10 }).Single();
            Assert.Equal("2024-03-15|09:30|D|박간호|일반식|300||200|3|450|2|", $"{io.ShortDateText}|{io.TimeText}|{io.Shift}|{io.Writer}|{io.Intake.Diet.Kind}|{io.Intake.Diet.G}|" +
                $"{io.Intake.Diet.Kcal}|{io.Intake.Water.Cc}|{io.Outputs.Urine.Frequency}|{io.Outputs.Urine.Cc}|{io.Outputs.Stool.Frequency}|{io.Outputs.Stool.Cc}");

            var insulins = Get<IGetInsulinsService>().GetInsulins(new GetInsulinsDto { ChartNo = "WEBR09", StartYmd = "20240301", EndYmd = "20240331", Count = 10 });
            Assert.Equal("20240315:2024-03-15:최기록:08:00/4/180+12:00/6/220,20240314:2024-03-14:박간호:08:00/2/150", string.Join(",", insulins.Select(i =>
                $"{i.Id}:{i.WriteDateShortText}:{i.ManagerName}:" + string.Join("+", i.Details.Select(d => $"{d.TimeText}/{d.Volume}/{d.Blood}")))));
        }

        [Fact]
        public void GetLabs_reads_month_tables_and_flags_values_against_the_male_female_or_child_range()
        {
            Setup();
            Sql("CREATE TABLE IF NOT EXISTS ch202403 LIKE ch_template; CREATE TABLE IF NOT EXISTS la202403 LIKE la_template;" +
                "DELETE la FROM la202403 la JOIN ch202403 c ON la.la_chauto = c.ch_auto WHERE c.ch_chart = 'WEBR10'; DELETE FROM ch202403 WHERE ch_chart = 'WEBR10'; DELETE FROM gd03 WHERE gd_chart = 'WEBR10'");
            const string wbc = "4|10|4.5|11|5|15", hb = "13|17|12|16|11|14";
            long Order(string ymd, string sex, string nai, params (string Name, string Value, string Range)[] results)
            {
                Sql($"INSERT INTO gd03 (gd_chart, gd_ymd, gd_weibgu, gd_yuhyung, gd_sebugubun, gd_sex, gd_nai, gd_chamgo) VALUES ('WEBR10','{ymd}','1','11','1','{sex}','{nai}','공복'); SET @g = LAST_INSERT_ID();" +
                    $"INSERT INTO ch202403 (ch_gdauto, ch_chart, ch_ymd, ch_gubun, ch_sebugubun, ch_mcodegubun, ch_yscode, ch_myung) VALUES (@g,'WEBR10','{ymd}','03','1','J','C3710','CBC'); SET @c = LAST_INSERT_ID();" +
                    "INSERT INTO la202403 (la_gdauto, la_chauto, la_dup, la_submyung, la_danwi, la_finishymd, la_jungsang, la_values, la_etc5) VALUES " +
                    string.Join(",", results.Select((r, i) => $"(@g,@c,{i},'{r.Name}','g/dL','20240316','정상','{r.Value}','{r.Range}')")));
                return Scalar<long>($"SELECT gd_auto FROM gd03 WHERE gd_chart = 'WEBR10' AND gd_ymd = '{ymd}'");
            }
            var male = Order("20240315", "M", "45", ("WBC", "12", wbc), ("Hb", "11", hb), ("PLT", "250", "150|400|150|400|150|400"), ("ESR", "", wbc), ("CRP", "음성", wbc));
            Order("20240314", "F", "5", ("WBC", "12", wbc), ("Hb", "11.5", hb));
            Order("20240313", "F", "30", ("WBC", "10.5", wbc), ("Hb", "12.5", hb), ("PLT", "90", "150|400|150|400|150|400"));
            var labs = Get<IGetLabsService>().GetLabs(new GetLabsDto { ChartNo = "WEBR10", StartYmd = "20240301", EndYmd = "20240331", Count = 10 });
            Assert.Equal("1,-1,0,0,0|0,0|0,0,-1", string.Join("|", labs.Select(l => string.Join(",", l.LabDetails.Select(d => d.UpDown)))));
            Assert.Equal($"{male}|처방일:2024-03-15;외/입:입원;유형:건강보험|공복", $"{labs[0].Id}|{Txt(labs[0].Headers)}|{labs[0].Chamgo}");
            var d0 = labs[0].LabDetails[0];
            var laAuto = Scalar<long>($"SELECT la_auto FROM la202403 WHERE la_gdauto = {male} AND la_dup = 0");
            Assert.Equal($"{male}_{laAuto}|C3710|CBC|WBC|g/dL|20240316|정상|12", $"{d0.Id}|{d0.Code}|{d0.Myung}|{d0.LabMyung}|{d0.Danwi}|{d0.LabYmd}|{d0.NormalRange}|{d0.Value}");
        }

        [Fact]
        public void GetConsultations_shows_kind_request_and_response_with_room_names_and_pages()
        {
            Setup();
            Sql("DELETE FROM consult WHERE con_chart = 'WEBR11';" +
                "INSERT INTO consult (con_chart, con_ymd, con_gubun, con_fromyuhyung, con_fromjinchal, con_request, con_endymd, con_toyuhyung, con_tojinchal, con_consult, con_dc) VALUES " +
                "('WEBR11','20240315','4','11','WR1','한방 협진 의뢰','20240316','21','WR2','침 치료 권유','0'),('WEBR11','20240310','','11','WR1','의뢰','','','','','0')," +
                "('WEBR11','20240312','1','11','WR1','삭제','','','','','1')");
            GetConsultationsResult Find(int start, int count) => Get<IGetConsultationsService>().GetConsultations(new GetConsultationsDto
                { ChartNo = "WEBR11", StartYmd = "20240301", EndYmd = "20240331", PageStartIndex = start, Count = count });
            var all = Find(0, 10);
            Assert.Equal("양.한방 협진,일반 협진", string.Join(",", all.Select(c => c.Title)));
            Assert.Equal("의뢰시작일자:2024-03-15;유형:건강보험;진료실:내과1진료실|한방 협진 의뢰|의뢰종료일자:2024-03-16;유형:의료급여1종;진료실:한방진료실|침 치료 권유",
                $"{Txt(all[0].From.Headers)}|{all[0].From.Request}|{Txt(all[0].To.Headers)}|{all[0].To.Response}");
            Assert.Equal(all[1].Id, Find(1, 1).Single().Id);
        }
    }
}
