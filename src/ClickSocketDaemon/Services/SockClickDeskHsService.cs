/*
 * Answers requests that arrive over a Socket.IO connection for a desk room. Connect joins the room
 * through the base class, subscribes one handler per request kind and then opens the socket. Each
 * handler runs its work inside Callback or CallbackAsync under a Korean label and replies through
 * the callback delegate the socket hands it. Patient, waiting-list, doctor, consent and form data
 * is read and written through the injected repositories. Patient lookups try the phone number
 * first, then the QR code, then the resident number, and the QR lookup runs on its own thread with
 * a ten-second limit.
 */
using cspModels.Cs2002;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SocketIOLib.QuestionnaireApp;
using cspModels;
using cspModCommon;
using SocketIOLib.QuestionnaireApp.Models;
using ClickSocketDaemon.Repositories;
using cspCareSupply;
using ClickSocketDaemon.Utils;
using cspEMRJupsu;

namespace ClickSocketDaemon.Services
{
    // HS 서버에서 받은 요청 받기
    public class SockClickDeskHsService : SockIOServiceBase, ISockClickDeskHsService
    {
        /// <summary>
        /// Repositories are injected once and shared by every handler; four of them are passed on
        /// to MobileReceiver for each intake request.
        /// </summary>
        private readonly IWjRepository wjRepository;
        private readonly IJdRepository jdRepository;
        private readonly IBhRepository bhRepository;
        private readonly IDoctorRepository doctorRepository;
        private readonly INmessage2Repository nmessage2Repository;
        private readonly IPiInformationRepository piInformationRepository;
        private readonly IIlbanFormRepository ilbanFormRepository;

        public SockClickDeskHsService(IWjRepository wjRepository, IJdRepository jdRepository, IBhRepository bhRepository, IDoctorRepository doctorRepository, INmessage2Repository nmessage2Repository, IPiInformationRepository piInformationRepository, IIlbanFormRepository ilbanFormRepository)
        {
            this.wjRepository = wjRepository;
            this.jdRepository = jdRepository;
            this.bhRepository = bhRepository;
            this.doctorRepository = doctorRepository;
            this.nmessage2Repository = nmessage2Repository;
            this.piInformationRepository = piInformationRepository;
            this.ilbanFormRepository = ilbanFormRepository;
        }

        public override async Task Connect(string room)
        {
            await base.Connect(room);
            
            // Handlers are attached after base.Connect and before the socket connects, so they are
            // in place for the first request on the new connection.
            _sock.OnGetMobilePatientInfo += _sock_OnGetMobilePatientInfo;
            _sock.OnGetMobileDoctorInfo += _sock_OnGetMobileDoctorInfo;
            _sock.OnGetMobilePatientCert += _sock_OnGetMobilePatientCert;
            _sock.OnReceiveMobilePatient += _sock_OnReceiveMobilePatient;
            _sock.OnCheckMobilePatientConsentDto += _sock_OnCheckMobilePatientConsentDto;
            _sock.OnSaveMobilePatientConsentDto += _sock_OnSaveMobilePatientConsentDto;
            _sock.OnFetchHealthCheckUpList += _sock_OnFetchHealthCheckUpList;

            // Only base.Connect uses the room argument here; the socket itself is opened with a
            // fixed endpoint setting.
            await _sock.Connect(new SocketIOLib.IOLSetting() { Url = "https://sock.vendor.example/desk" });
        }

        /// <summary>
        /// Runs func on a new thread and polls the task on the calling thread until it finishes.
        /// The method only returns after the work has finished, so the returned task already holds
        /// either the result or the exception the worker caught. If ten seconds pass while the
        /// worker is still alive, a SocketIOException with the timeout message is thrown instead.
        /// </summary>
        private Task<T?> CallMethodAnotherThread<T>(Func<T?> func)
        {
            var tcs = new TaskCompletionSource<T?>();
            var thread = new Thread(() =>
            {
                try
                {
                    var result = func();
                    tcs.SetResult(result);
                }
                catch(Exception ex)
                {
                    tcs.SetException(ex);
                }
            });
            thread.Start();
            var currentDateTime = DateTime.Now;
            while (!tcs.Task.IsCompleted)
            {
                if ((DateTime.Now - currentDateTime).TotalSeconds >= 10 && thread.IsAlive)
                {
                    throw new SocketIOException("QR 조회 시간이 초과되었습니다.");
                }
            }

            return tcs.Task;
        }

        private void _sock_OnGetMobileDoctorInfo(SocketIOLib.QuestionnaireApp.Models.GetMobileDoctorInfoDto dto, Action<SocketIOLib.QuestionnaireApp.Models.GetMobileDoctorInfoResult> callback)
        {
            Callback("모바일 의사정보 호출", () =>
            {
                // Select is deferred, so the department-name lookup and waiting count for each
                // doctor run when the sequence is enumerated. For example, a doctor with three
                // queued patients gets WaitingPatientsCount 3.
                var doctors = doctorRepository.FindAll().Select(doctor =>
                {
                    var kwamok = doctor.Kwamok;
                    // A property cannot be passed by ref, so the department code is copied into a
                    // local before being handed to KwamokNameSeek.
                    var deptName = modCommon.KwamokNameSeek(modCommon.myCon, ref kwamok);
                    var waitingPatientsCount = jdRepository.GetWaitingPatientsCount(doctor.Code);
                    return new DoctorState()
                    {
                        Code = doctor.Code,
                        Name = doctor.Name,
                        JinchalName = doctor.Myung,
                        KwamokName = deptName,
                        WaitingPatientsCount = waitingPatientsCount,
                        Gumjin = doctor.Gumjin
                    };
                });
                callback(new GetMobileDoctorInfoResult(doctors));
            });
        }

        /// <summary>
        /// Maps a registration row to the shape sent to the mobile client; a null row maps to null,
        /// and Auto is narrowed to int.
        /// </summary>
        internal static PatientState? ToPatientState(Wj? wj)
        {
            return wj == null ? null : new()
            {
                WjAuto = (int)wj.Auto,
                Chart = wj.Chart,
                Suname = wj.CSuname,
                Birthday = wj.Birthday,
                Sex = wj.Sex,
                Jumin = wj.Jumin,
                PDoctorCode = wj.Jinchal
            };
        }

        
        /// <summary>
        /// The same care-supply client serves both the QR lookup and the certificate lookup inside
        /// FindPatientByJumin.
        /// </summary>
        private void _sock_OnGetMobilePatientInfo(SocketIOLib.QuestionnaireApp.Models.GetMobilePatientInfoDto dto, Action<SocketIOLib.QuestionnaireApp.Models.GetMobilePatientInfoResult> callback)
        {
            var clsSupply = new clsCareSupply();

            // Calls the callback exactly once, with either one patient or an empty result.
            void FindPatientByJumin(string jumin, string suname, bool isQRScanned = false)
            {
                var wj = wjRepository.FindByJumin(jumin);
                var patientInfoResult = new GetMobilePatientInfoResult();
                if (wj != null)
                {
                    var patientState = ToPatientState(wj);
                    // The reply carries the resident number that was searched for, not the one
                    // read from the row.
                    patientState.Jumin = jumin;
                    patientInfoResult.Add(patientState);
                }else if(isQRScanned)
                {
                    // QR 코드 인깅의 경우 환자 등록 정보에서 찾을 수 없으면, 이름, 주민번호 정보로만 환자 상태를 생성
                    patientInfoResult.Add(new() { Suname = suname, Jumin = jumin });
                } else if (!string.IsNullOrEmpty(suname))
                {
                    // Starts an eligibility lookup for an unregistered patient with a known name;
                    // the callback still receives the empty result.
                    clsSupply.FetchPatInfoCert(new()
                    {
                        Suname = suname,
                        Jumin = jumin
                    });
                }

                callback(patientInfoResult);
            }

            // Only the first non-blank input is used: phone number, then QR code, then resident
            // number. When all three are blank, the callback is never called.
            CallbackAsync("모바일 인적사항조회 호출", async () =>
            {
                if (!string.IsNullOrWhiteSpace(dto.PhoneNumber))
                {
                    var patientStates = wjRepository.FindByPhoneNumber(dto.PhoneNumber).Select(ToPatientState).ToList();
                    callback(new (patientStates));
                    return;
                }
                if(!string.IsNullOrWhiteSpace(dto.QrCode))
                {
                    // The QR lookup goes through CallMethodAnotherThread, so it fails with a
                    // SocketIOException after ten seconds.
                    var result = await CallMethodAnotherThread(() => clsSupply.FetchPatInfoByQrCode(dto.QrCode));
                    // A returned resident number that is not exactly 13 characters long counts as
                    // a failed lookup, and the service's error message is thrown to the caller.
                    if(result.sujinjaJuminNo.Length != 13)
                    {
                        throw new SocketIOException(result.errorMessage);
                    }
                    FindPatientByJumin(result.sujinjaJuminNo, result.sujinjaJuminNm, isQRScanned: true);
                }else if(!string.IsNullOrWhiteSpace(dto.Jumin))
                {
                    FindPatientByJumin(dto.Jumin, dto.Suname);
                }
            });

        }

        private void _sock_OnSaveMobilePatientConsentDto(SocketIOLib.QuestionnaireApp.Models.SaveMobilePatientConsentDto dto, Action<SaveMobilePatientConsentResult> callback)
        {
            Callback("개인정보동의 여부 저장", () =>
            {
                // Today's date in yyyyMMdd form picks the business unit for the doctor and is also
                // stored as the consent date.
                var ymd = DateTime.Now.ToString("yyyyMMdd");
                var saup = DoctorData.GetSaup(dto.DoctorCode, ymd);
                // The code, Dup value and XML of the latest general form are stored with the
                // consent, tying the record to that form.
                var ilbanForm = ilbanFormRepository.FindLatestOne();
                // Flags are stored as text, so Private true and Marketing false give Chk1 "T" and
                // Chk2 "F". The signer is always recorded as the patient, with a fixed desk user
                // name.
                var entity = new PiInformation()
                {
                    Saup = saup,
                    Yoyangkiho = TextConvertUtil.SaupToYoyangkiho(saup),
                    Ymd = ymd,
                    Jumin = dto.Jumin,
                    Suname = dto.Suname,
                    Relationship = "본인",
                    Sign = dto.SignImageBuffer.ToArray(),
                    Username = "[clickdesk]",
                    Hospital = TextConvertUtil.SaupToSangho(saup),
                    Chk1 = dto.Private ? "T" : "F",
                    Chk2 = dto.Marketing ? "T" : "F",
                    Etc2 = "1",
                    Etc3 = ilbanForm.Code,
                    Etc4 = ilbanForm.Dup.ToString(),
                    Xml = ilbanForm.Xml,
                };
                piInformationRepository.Save(entity);
                // Reaching this line means the save returned, so consent is always reported as
                // given.
                callback(new SaveMobilePatientConsentResult() { IsConsented = true });
            });
        }

        private void _sock_OnCheckMobilePatientConsentDto(SocketIOLib.QuestionnaireApp.Models.CheckMobilePatientConsentDto dto, Action<CheckMobilePatientConsentResult> callback)
        {
            Callback("개인정보동의 여부 체크", () =>
            {
                bool isConsented;
                // When setup flag 137 is "Y", a stored consent for this institution code and
                // resident number is required. Otherwise every patient counts as consented.
                if (modCommon.WSREC.Setup137 == "Y")
                {
                    var yoyangkiho = TextConvertUtil.SaupToYoyangkiho(DoctorData.GetSaup(dto.DoctorCode, DateTime.Now.ToString("yyyyMMdd")));
                    isConsented = piInformationRepository.Exists(yoyangkiho, dto.Jumin);
                }
                else
                {
                    isConsented = true;
                }

                callback(new CheckMobilePatientConsentResult() { IsConsented = isConsented });
            });
        }

        private void _sock_OnReceiveMobilePatient(SocketIOLib.QuestionnaireApp.Models.ReceiveMobilePatientDto dto, Action<ReceiveMobilePatientResult> callback)
        {
            Callback("모바일 접수 요청", () =>
            {
                var receiver = new MobileReceiver(dto, wjRepository, bhRepository, jdRepository, nmessage2Repository);
                // MobileReceiver does the intake and reports through its out parameter whether the
                // patient has consented.
                receiver.Receive(out var isConsented);
                callback(new ReceiveMobilePatientResult() { IsConsented = isConsented });
            });
        }

        private void _sock_OnGetMobilePatientCert(SocketIOLib.QuestionnaireApp.Models.GetMobilePatientCertDto dto, Action<GetMobilePatientCertResult> callback)
        {
            Callback("모바일 자격확인 호출", () =>
            {
                var clsSupply = new clsCareSupply();
                // Triggers an eligibility check for the given chart and doctor; the reply sent
                // back carries no data.
                clsSupply.FetchPatInfoCert(new()
                {
                    Chart = dto.Chart,
                    Jinchal = dto.Jinchal,
                    Jumin = dto.Jumin,
                    Suname = dto.Suname,
                });
                callback(new GetMobilePatientCertResult());
            });
        }

        private void _sock_OnFetchHealthCheckUpList(SocketIOLib.QuestionnaireApp.Models.FetchHealthCheckUpListDto dto, Action<FetchHealthCheckUpListResult> callback)
        {
            CallbackAsync("모바일 건강검진 요청", async () =>
            {
                // Health-checkup targets are requested for the doctor and patient as of today's
                // date.
                var result = await HsApi.FetchCheckExam(new CheckExamArgs()
                {
                    Jinchal = dto.DoctorCode,
                    Jumin = dto.Jumin,
                    Suname = dto.Suname,
                    Ymd = DateTime.Now.ToString("yyyyMMdd")
                });
                var gumjinRows = result.GumjinDataList.GumjinRows;
                // Each checkup row becomes one entry holding its target pattern code and name.
                var gumjinList = gumjinRows.Select(x =>
                {
                    return new Gumjin()
                    {
                        Code = x.HcTargetPatternCode,
                        Name = x.HcTargetPatternName
                    };
                }).ToList();
                callback(new FetchHealthCheckUpListResult()
                {
                    GumjinList = gumjinList,
                });
            });
        }
    }
}
