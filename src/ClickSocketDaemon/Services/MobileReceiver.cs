/*
 * Registers the patient carried in a ReceiveMobilePatientDto, with Receive driving every step. It
 * first verifies the patient through clsCareSupply and keeps the returned record and consent flag
 * in fields that later steps read. It then reuses or creates the Wj patient row and the matching
 * Bh row. It refuses a duplicate Jd row, saves a new Jd, and for Yuhyung "05" sets Etc5 to "Y" in
 * matching Nmessage2 rows.
 */
using cspCareSupply;
using cspModels.Cs2002;
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Utils;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.QuestionnaireApp.Models;
using System;
using System.Linq;
using Wj = cspModels.Cs2002.Wj;

namespace ClickSocketDaemon.Services
{
    public class MobileReceiver
    {
        #region Properties

        private modCareSupply.Msg2Record _msg2;
        /// <summary>
        /// Taken once at construction, so Ymd and Hms stay identical for every Wj and Jd field this
        /// instance writes, even if the steps span a second or midnight.
        /// </summary>
        private readonly DateTime _currentDate = DateTime.Now;

        private readonly ReceiveMobilePatientDto _dto;

        private readonly IWjRepository _wjRepository;
        private readonly IBhRepository _bhRepository;
        private readonly IJdRepository _jdRepository;
        private readonly INmessage2Repository _nmessage2Repository;

        public DeskPatientState Patient => _dto.PatientState;
        public DeskDoctorState Doctor => _dto.DoctorState;
        public DeskReasonState Reason => _dto.ReasonState;
        public string Ymd => _currentDate.ToString("yyyyMMdd");
        public string Hms => _currentDate.ToString("HHmmss");

        /// <summary>
        /// Set by Verify; when false, CreateJd writes "C" into Etc24, and Receive hands the value
        /// back through its out parameter.
        /// </summary>
        private bool _isConsented;

        #endregion Properties

        #region Constructors

        public MobileReceiver(
            ReceiveMobilePatientDto dto,
            IWjRepository wjRepository, IBhRepository bhRepository,
            IJdRepository jdRepository, INmessage2Repository nmessage2Repository)
        {
            _dto = dto;
            _wjRepository = wjRepository;
            _bhRepository = bhRepository;
            _jdRepository = jdRepository;
            _nmessage2Repository = nmessage2Repository;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Must run before CreateBh, CreateJd or SaveJd, because those read _msg2, which stays
        /// unset until this assigns it.
        /// </summary>
        private void Verify()
        {
            var (msg2, isConsented) = new clsCareSupply().FetchPatInfoCert(new PatInfoCertDto()
            {
                Chart = Patient.Chart,
                Jinchal = Doctor.Code,
                Jumin = Patient.Jumin,
                Suname = Patient.Suname,
                IsQRScanned = _dto.IsQRScanned
            });

            _isConsented = isConsented;
            _msg2 = msg2;
        }

        private Wj SaveWj()
        {
            var (birthDate, sex) = JuminParser.GetBirthDateAndGender(Patient.Jumin);

            var nextChart = _wjRepository.GetNextChart();
            var lastCharts = _wjRepository.GetLastCharts();

            // Skips chart numbers already in use: if the repository proposes "00001234" and
            // lastCharts contains it, the loop tries "00001235", zero-padded to eight digits. A
            // non-numeric proposal parses as 0 and continues from "00000001".
            while (lastCharts.Contains(nextChart))
            {
                int.TryParse(nextChart, out int currentMaxChart);
                nextChart = (currentMaxChart + 1).ToString("D8");
            }

            // Ptseq is 0 for a six-character postal code and 1 otherwise; Kwamok is looked up from
            // the doctor code and today's date.
            Wj wj = new Wj()
            {
                Chart = nextChart,
                Suname = Patient.Suname,
                CSuname = Patient.Suname,
                Jumin = Patient.Jumin,
                Fymd = Ymd,
                Lymd = Ymd,
                Kwamok = cspModCommon.modCommon.doctorKwamokSeek(Doctor.Code, Ymd),
                Jinchal = Doctor.Code,
                Mansung = "",
                Username = "[clickdesk]",
                Birthday = birthDate,
                Sex = sex,
                Hptel = Patient.PhoneNumber,
                Post = Patient.PostalCode,
                Juso = Patient.Address,
                Bunji = Patient.AddressDetail,
                Ptseq = Patient.PostalCode.Length == 6 ? 0 : 1
            };

            // Save returns the generated key, which CreateBh copies into Bh.WjAuto.
            wj.Auto = _wjRepository.Save(wj);

            return wj;
        }

        private Bh CreateBh(Wj wj)
        {
            // For Yuhyung "04", asylmSym goes into Jungno and Okymd stays empty; for any other
            // type it goes into Okymd instead. Kwange is "01" when the patient's name equals
            // sedaejuNm and "05" otherwise. ChYmd reads the clock again instead of using
            // _currentDate.
            return new Bh()
            {
                WjAuto = wj.Auto,
                Chart = wj.Chart,
                Yuhyung = _msg2.Yuhyung,
                ChYmd = DateTime.Now.ToString("yyyyMMdd"),
                Piboname = _msg2.sedaejuNm,
                Jongbl = _msg2.Jongbl,
                Jungno = _msg2.Yuhyung == "04" ? _msg2.asylmSym : "",
                Okymd = _msg2.Yuhyung == "04" ? "" : _msg2.asylmSym,
                Saupkiho = _msg2.protAdminSym,
                Kwange = Patient.Suname == _msg2.sedaejuNm ? "01" : "05"
            };
        }

        private Bh SaveBh(Bh bh)
        {
            bh.Auto = _bhRepository.Save(bh);

            return bh;
        }

        /// <summary>
        /// Builds the row that SaveJd stores, and is also used by IsJdExists with the default empty
        /// gongsang only to compute key fields.
        /// </summary>
        private Jd CreateJd(Wj wj, Bh bh, string gongsang = "")
        {
            var (birthDate, sex) = JuminParser.GetBirthDateAndGender(Patient.Jumin);

            return new Jd()
            {
                Chart = wj.Chart,
                Suname = Patient.Suname,
                Ymd = Ymd,
                Time = Hms,
                Jinchal = Doctor.Code,
                Saup = cspModCommon.DoctorData.GetSaup(Doctor.Code, Ymd),
                Sex = sex,
                Nai = cspModCommon.modCommon.AgeCalculate(Ymd, birthDate),
                Yuhyung = bh.Yuhyung,
                ChYmd = bh.ChYmd,
                Sayu = Reason.ToSayuString(),
                Username = "[clickdesk]",
                Chojae = "",
                Chojae1 = "",
                Yewe = "",
                Etc21 = _msg2.Jongbl,
                Gongsang = gongsang,
                Etc24 = _isConsented ? "" : "C",
            };
        }

        private Jd SaveJd(Wj wj, Bh bh)
        {
            string gongsang = "";
            // Take(1).FirstOrDefault() gives the first character, or '\0' for an empty string,
            // which matches none of the codes checked below.
            string disRegPrson1 = _msg2.disRegPrson1.Take(1).FirstOrDefault().ToString();
            string disRegPrson3 = _msg2.disRegPrson3.Take(1).FirstOrDefault().ToString();

            // A disRegPrson1 starting with H in any case takes priority; otherwise a disRegPrson3
            // starting with C, E or F is used. The letter keeps its original case, so "h12" stores
            // "h".
            if (disRegPrson1.ToUpper() == "H")
            {
                gongsang = disRegPrson1;
            }
            else if (disRegPrson3.ToUpper() == "C" || disRegPrson3.ToUpper() == "E" || disRegPrson3.ToUpper() == "F")
            {
                gongsang = disRegPrson3;
            }

            var jd = CreateJd(wj, bh, gongsang: gongsang);
            jd.Auto = _jdRepository.Save(jd);

            return jd;
        }

        private bool IsJdExists(Wj wj, Bh bh)
        {
            var jd = CreateJd(wj, bh);

            // The duplicate check ignores Time and Gongsang: an existing row with the same chart,
            // doctor, Saup, date and Yuhyung counts as already received.
            return _jdRepository.Exists(new ExistsArgs
            {
                Chart = jd.Chart,
                Jinchal = jd.Jinchal,
                Saup = jd.Saup,
                Ymd = jd.Ymd,
                Yuhyung = jd.Yuhyung
            });
        }

        /// <summary>
        /// Returns true whenever it returns; failures, including a duplicate Jd, surface as
        /// exceptions such as SocketIOException. Bh is looked up by chart plus the fields taken
        /// from Verify, so a change in any of those fields saves a new Bh row.
        /// </summary>
        public bool Receive(out bool isConsented)
        {
            Verify();

            // wj 조회
            var wj = _wjRepository.FindByJumin(Patient.Jumin);

            if (wj == null)
            {
                wj = SaveWj();
            }

            var bh = CreateBh(wj);

            // bh 조회
            var savedBh = _bhRepository.FindOne(new FindOneArgs()
            {
                Chart = wj.Chart,
                Yuhyung = bh.Yuhyung,
                Jongbl = bh.Jongbl,
                JungNO = bh.Jungno,
                Saupkiho = bh.Saupkiho
            });

            if (savedBh == null)
            {
                savedBh = SaveBh(bh);
            }

            if (IsJdExists(wj, savedBh))
            {
                throw new SocketIOException("이미 접수가 되어있습니다.", "IsJdExists");
            }

            var jd = SaveJd(wj, savedBh);
            // Runs only after the Jd is saved, so it uses that row's final Saup and Ymd.
            UpdateAcceptYn(jd);

            isConsented = _isConsented;
            return true;
        }

        public void UpdateAcceptYn(Jd jd)
        {
            // Only Yuhyung "05" updates Nmessage2. Rows are matched by doctor, Saup, date, the
            // Yoyangkiho derived from Saup and the patient's Jumin.
            if (jd.Yuhyung != "05") { return; }

            _nmessage2Repository.UpdateAcceptYn(new UpdateAcceptYnArgs()
            {
                Set = new UpdateAcceptYnArgs.UpdateSet() { Etc5 = "Y" },
                Where = new UpdateAcceptYnArgs.UpdateWhere()
                {
                    Jinchal = jd.Jinchal,
                    Saup = jd.Saup,
                    Ymd = jd.Ymd,
                    Yoyangkiho = TextConvertUtil.SaupToYoyangkiho(jd.Saup),
                    Jumin = Patient.Jumin
                }
            });
        }
    }
    #endregion Methods
}
