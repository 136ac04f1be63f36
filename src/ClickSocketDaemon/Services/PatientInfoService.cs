/*
 * Answers the web app's patient-record requests by building SQL condition text from each DTO and
 * passing it to the shared data classes or to the observation-chart repository. The returned rows
 * are mapped into web-app models with formatted dates and times. Doctor data and the member
 * id/name list load lazily on first use and are kept for the life of the instance. Keyword
 * searches become an AND (... OR ...) clause placed before the chart and date conditions, and the
 * SQL-built list queries page with LIMIT start, count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cspModCommon;
using cspModels.Cs2002;
using ClickSocketDaemon.Repositories;
using SocketIOLib.ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;
using ClickSocketDaemon.Lib.Converters;
using ConvenientLib.Compressions.Utils;
using MySql.Data.MySqlClient;

namespace ClickSocketDaemon.Services
{
    public class PatientInfoService : IPatientInfoService
    {
        private readonly INstprRepository _nstprRepository;
        /// <summary>
        /// Created on first access through FindDoctor in the cache lookup mode, then reused.
        /// </summary>
        private DoctorData.Find _findDoctor;
        /// <summary>
        /// Member ids and names, loaded once through MemberRepository on first use of UserNames and
        /// never refreshed for this instance.
        /// </summary>
        private List<(string Id, string Name)> _userNames;
        /// <summary>
        /// Today's date as yyyyMMdd, re-read on each access; doctor lookups use it rather than the
        /// record's own date.
        /// </summary>
        private string Ymd => DateTime.Now.ToString("yyyyMMdd");
        private DoctorData.Find FindDoctor
        {
            get
            {
                if (_findDoctor == null)
                {
                    _findDoctor = new DoctorData.Find(DoctorFindType.Cache);
                } 
                return _findDoctor;
            }
        }

        private List<(string Id, string Name)> UserNames
        {
            get
            {
                if (_userNames == null)
                {
                    _userNames = MemberRepository.GetIdAndNames();
                }
                return _userNames;
            }
        }

        private string GetDateFullText(string ymd, string time)
        {
            // Joins the date formatted as 0000-00-00 with the first four characters of the time
            // formatted as 00:00. PadLeft(4) guarantees four characters, so Substring(0, 4) does
            // not throw on short values: "930" becomes " 930", and "093015" is cut to "0930". A
            // null time stays null through the ?. chain.
            return $"{FormatDateShortText(ymd)} {modCommon.sFormat(time?.PadLeft(4)?.Substring(0, 4), "00:00")}";
        }

        private string FormatDateShortText(string ymd)
        {
            return modCommon.sFormat(ymd, "0000-00-00");
        }

        /// <summary>
        /// Same time handling as GetDateFullText without the date part; used for the vital-sign,
        /// glucose, insulin and CPR times of the observation chart.
        /// </summary>
        private string FormatTimeToHm(string time)
        {
            return modCommon.sFormat(time?.PadLeft(4)?.Substring(0, 4), "00:00");
        }

        private string GetUserNameById(string id)
        {
            // List.Find on value tuples returns a default tuple when no id matches, so an unknown
            // writer id yields a null name rather than an exception.
            return UserNames.Find(user => user.Id == id).Name;
        }

        /// <summary>
        /// Sets JinchalName on each PatientInfo in place from the doctor cache, looked up with
        /// today's date; a null list is skipped.
        /// </summary>
        private void SetJinchalNames(List<SocketIOLib.ClickSocketDaemon.Models.PatientInfo> pinfos)
        {
            pinfos?.ForEach(pi =>
            {
                pi.JinchalName = FindDoctor.GetDoctorModel(pi.Jinchal, Ymd).myung;
            });
        }

        private static string EscapeSql(string value)
        {
            // Escapes the value with MySqlHelper so it can sit inside the single-quoted literals
            // below; null passes through and interpolates as an empty literal ''.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public PatientInfoService(
            INstprRepository nstprRepository
        )
        {
            _nstprRepository = nstprRepository;
        }

        public Certification GetCertification(CertificationDto dto)
        {
            // A failed login returns the unauthorized status with a message instead of throwing;
            // the name is read only after VerifyLogin succeeds.
            if (MemberRepository.VerifyLogin(dto.LocalId, dto.Password))
            {
                var name = MemberRepository.GetName(dto.LocalId);

                return new Certification
                {
                    Status = "success",
                    Name = name
                };
            }

            return new Certification
            {
                Status = "unauthorized",
                Message = "계정 권한이 없습니다."
            };
        }

        public List<BasicExam> GetBasicExams(GetBasicExamDto dto)
        {
            // Returns null rather than an empty list, so callers see null for basic exams.
            return null;
        }

        public List<ProgressNote> GetProgressNotes(GetProgressNotesDto dto)
        {
            // Either empty or an "AND (...)" clause, so the condition text passed on always begins
            // with AND.
            var words = WordsToQuery(dto.SearchWords, word => $"prog_progress LIKE '%{word}%'");
            // Rows with prog_dc = '1' are excluded and the newest date and time come first. LIMIT
            // skips PageStartIndex rows and returns at most Count: start 20 with count 10 gives
            // rows 21 to 30. Writer and doctor names are resolved per row from the cached member
            // list and the doctor cache.
            return ProgressNoteData.GetList(
                    "prog_auto, prog_ymd, prog_time, prog_yuhyung, prog_progress, prog_username, prog_jinchal",
                    $"{words} AND prog_chart = '{EscapeSql(dto.ChartNo)}' AND prog_ymd >= '{EscapeSql(dto.StartYmd)}' AND prog_ymd <= '{EscapeSql(dto.EndYmd)}' AND prog_dc <> '1' ORDER BY prog_ymd DESC, prog_time DESC LIMIT {dto.PageStartIndex}, {dto.Count}"
                )
                .Select(p => new ProgressNote
                {
                    Id = p.auto.ToString(),
                    WriteDateFullText = GetDateFullText(p.ymd, p.time),
                    TypeName = TextConverter.YuhyungToText(p.yuhyung),
                    Detail = p.progress,
                    Writer = GetUserNameById(p.username),
                    DoctorName = FindDoctor.GetDoctorModel(p.jinchal, Ymd).name
                })
                .ToList();
        }

        private string WordsToQuery(IEnumerable<string> words, Func<string, string> callback)
        {
            var queries = new List<string>();
            // Each word goes through modCommon.SqlStr before the callback wraps it in its LIKE
            // pattern.
            foreach (var word in words)
            {
                var escapedWord = modCommon.SqlStr(word, 0);
                var query = callback(escapedWord);
                queries.Add(query);
            }
            // No words give an empty string, so no search clause is added; two words give AND (p1
            // OR p2), where each part is the callback's text for one word.
            if (queries.Count <= 0)
            {
                return "";
            }
            return $"AND ({string.Join(" OR ", queries)})";
        }

        public List<PtProgress> GetPtProgresses(GetPtProgressDto dto)
        {
            // Same keyword clause as progress notes but over pp_progress, with no prog_dc-style
            // exclusion; ties on pp_ymd are ordered by pp_auto, newest first.
            var words = WordsToQuery(dto.SearchWords, word => $"pp_progress LIKE '%{word}%'");
            // Only pp_ymd is selected for the date, so WriteDateFullText is a 0000-00-00 date with
            // no time part.
            return PtProgressData.GetList(
                    "pp_auto, pp_yscode, pp_ysmyung, pp_progress, pp_opername, pp_ymd",
                    $"{words} AND pp_chart = '{EscapeSql(dto.ChartNo)}' AND pp_ymd >= '{EscapeSql(dto.StartYmd)}' AND pp_ymd <= '{EscapeSql(dto.EndYmd)}' ORDER BY pp_ymd DESC, pp_auto DESC LIMIT {dto.PageStartIndex}, {dto.Count}"
                )
                .Select(res => new PtProgress
                {
                    Id = res.auto.ToString(),
                    Code = res.yscode,
                    Content = res.progress,
                    ManagerName = res.opername,
                    Name = res.ysmyung,
                    WriteDateFullText = modCommon.sFormat(res.ymd, "0000-00-00")
                })
                .ToList();
        }

        public List<Scan> GetScans(GetScanDto dto)
        {
            // Lists only chart-form rows whose ecf_etc2 is 'SCAN', newest date first; the leading
            // arguments are passed as 0 and nulls.
            return EMRChartFormsData.GetList(
                    0,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    "ecf_auto, ecf_ymd, ecf_mrfcode, ecf_mrfname",
                    $"AND ecf_chart = '{EscapeSql(dto.ChartNo)}' AND ecf_ymd >= '{EscapeSql(dto.StartYmd)}' AND ecf_ymd <= '{EscapeSql(dto.EndYmd)}' AND ecf_etc2 = 'SCAN' ORDER BY ecf_ymd DESC LIMIT {dto.PageStartIndex}, {dto.Count}"
                )
                .Select(res => new Scan
                {
                    Id = res.Auto.ToString(),
                    WriteDateShortText = FormatDateShortText(res.Ymd),
                    Code = res.mrfCode,
                    Name = res.mrfName
                })
                .ToList();
        }

        public List<ScanImage> GetScanImages(GetScanImageDto dto)
        {
            // A null or non-numeric Id leaves id at 0, since the TryParse result is not checked;
            // the scan code and this id select the images, ordered by emrf_dup.
            int.TryParse(dto.Id, out int id);
            // Each image id joins the form's ecfAuto and its dup number, so 15 and 2 give "15_2";
            // the stored image is decompressed with GZipUtils before it is returned.
            return EMRF_Data.GetList(dto.Code, id, 0, null, "*", $"ORDER BY emrf_dup LIMIT {dto.PageStartIndex}, {dto.Count}")
                .Select(res => new ScanImage
                {
                    Id = $"{res.ecfAuto}_{res.dup}",
                    Image = GZipUtils.Decompress(res.image)
                })
                .ToList();
        }

        public List<ObservationChart> GetObservationChart(GetObservationChartDto dto)
        {
            // Unlike the other queries, no SQL is built here: chart, date range and paging go to
            // INstprRepository in an ArgsBase.
            return _nstprRepository.Find(new ArgsBase
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                PageStartIndex = dto.PageStartIndex,
                Count = dto.Count
            })
            .Select(res =>
            {
                // Each row's numbered columns are spread into fixed-size groups: four vital-sign
                // sets, four glucose and four insulin entries, three D, E, N groups each for
                // intake and output, three fluid and three mixed entries, and three meals.
                // BloodSugar is always empty, TotalIntake comes from TotalIntake1 only, and the
                // Intubation keys T, L and C map to Tintubation, Lintubation1 and Cintubation1.
                return new ObservationChart
                {
                    Id = res.Auto.ToString(),
                    ShortDateText = FormatDateShortText(res.Ymd),
                    IbTerm = res.IbTerm.ToString(),
                    VsList = new List<ObservationVs>
                        {
                            new ObservationVs { HighBP = res.BpHigh1, LowBP = res.BpLow1, Pulse = res.Pulse1, Respiration = res.Respire1, Temperature = res.Temperature1, MeasurementTime = FormatTimeToHm(res.Vstime1) },
                            new ObservationVs { HighBP = res.BpHigh2, LowBP = res.BpLow2, Pulse = res.Pulse2, Respiration = res.Respire2, Temperature = res.Temperature2, MeasurementTime = FormatTimeToHm(res.Vstime2) },
                            new ObservationVs { HighBP = res.BpHigh3, LowBP = res.BpLow3, Pulse = res.Pulse3, Respiration = res.Respire3, Temperature = res.Temperature3, MeasurementTime = FormatTimeToHm(res.Vstime3) },
                            new ObservationVs { HighBP = res.BpHigh4, LowBP = res.BpLow4, Pulse = res.Pulse4, Respiration = res.Respire4, Temperature = res.Temperature4, MeasurementTime = FormatTimeToHm(res.Vstime4) }
                        },
                    BstList = new List<ObservationBst>
                        {
                            new ObservationBst {Time = FormatTimeToHm(res.GlucoseTime1), Value = res.Glucose1 },
                            new ObservationBst {Time = FormatTimeToHm(res.GlucoseTime2), Value = res.Glucose2 },
                            new ObservationBst {Time = FormatTimeToHm(res.GlucoseTime3), Value = res.Glucose3 },
                            new ObservationBst {Time = FormatTimeToHm(res.GlucoseTime4), Value = res.Glucose4 },
                        },
                    InsulinList = new List<ObservationInsulin>
                        {
                            new ObservationInsulin {Time = FormatTimeToHm(res.InsulinTime1), Name = res.Ninsulin1, Dosage = res.Insulin1, BloodSugar = ""},
                            new ObservationInsulin {Time = FormatTimeToHm(res.InsulinTime2), Name = res.Ninsulin2, Dosage = res.Insulin2, BloodSugar = ""},
                            new ObservationInsulin {Time = FormatTimeToHm(res.InsulinTime3), Name = res.Ninsulin3, Dosage = res.Insulin3, BloodSugar = ""},
                            new ObservationInsulin {Time = FormatTimeToHm(res.InsulinTime4), Name = res.Ninsulin4, Dosage = res.Insulin4, BloodSugar = ""}
                        },
                    Intake = new ObservationIntake
                    {
                        D = new IntakeData { Oral = res.Oral1, Parenteral = res.Parenteral1 },
                        E = new IntakeData { Oral = res.Oral2, Parenteral = res.Parenteral2 },
                        N = new IntakeData { Oral = res.Oral3, Parenteral = res.Parenteral3 },
                        TotalIntake = res.TotalIntake1
                    },
                    Output = new ObservationOutput
                    {
                        D = new OutputData
                        {
                            Urine = res.Urine1,
                            Stool = new StoolData { Amount = res.Stool1, Frequency = res.Stooltimes1 },
                            Drainage = res.Drainage1
                        },
                        E = new OutputData
                        {
                            Urine = res.Urine2,
                            Stool = new StoolData { Amount = res.Stool2, Frequency = res.Stooltimes2 },
                            Drainage = res.Drainage2
                        },
                        N = new OutputData
                        {
                            Urine = res.Urine3,
                            Stool = new StoolData { Amount = res.Stool3, Frequency = res.Stooltimes3 },
                            Drainage = res.Drainage3
                        },
                    },
                    FluidList = new List<string> { res.Fluid1, res.Fluid2, res.Fluid3 },
                    SideMixedList = new List<string> { res.Mixed1, res.Mixed2, res.Mixed3 },
                    Food = new ObservationFood
                    {
                        Breakfast = new FoodData { Diet = res.Breakfast1, Volume = res.Tube1, Note = res.Tubefeeding1 },
                        Lunch = new FoodData { Diet = res.Lunch1, Volume = res.Tube2, Note = res.Tubefeeding2 },
                        Dinner = new FoodData { Diet = res.Dinner1, Volume = res.Tube3, Note = res.Tubefeeding3 },
                    },
                    Respiration = new ObservationRespiration
                    {
                        CPRTime = new StartEnd { Start = FormatTimeToHm(res.CPRStart), End = FormatTimeToHm(res.CPREnd) },
                        Oxygen = new Oxygen
                        {
                            Amount = new StartEnd { Start = res.OxygenKeep, End = res.OxygenOut },
                            TotalAmount = res.Oxygen
                        },
                        AV = new StartEnd { Start = res.ArtificialKeep, End = res.ArtificialOut }
                    },
                    Ekg = new ObservationEkg { Start = res.Ekgstart, End = res.Ekgend, Spo2 = res.Ekgspo2 },
                    Intubation = new Dictionary<string, string>
                        {
                            { "T", res.Tintubation },
                            { "L", res.Lintubation1 },
                            { "C", res.Cintubation1 }
                        },
                    FoleyList = new List<string> { res.Foley1 },
                    EmergencyOrderList = new List<string> { res.Erorder1, res.Erorder2, res.Erorder3, res.Erorder4 },
                };
            })
            .ToList();
        }
    }
}
