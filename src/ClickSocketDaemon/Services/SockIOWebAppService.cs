/*
 * Answers socket events from a web app by sending each request to an injected service and passing
 * the service's result back through the event's callback. Connect runs the base connection setup,
 * attaches one handler per event, and only then connects the socket. Every handler wraps its work
 * in the inherited Callback helper and gives it a description string. Date-ranged record queries
 * go through ReturnAckCallback, which moves a too-early start date forward to the reading window.
 * Vital-sign and tablet-note calls that take a single day go through ValidateReading, which throws
 * instead. The window length comes from reading settings kept in a 300-second cache and fetched
 * again from the API on a miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using cspCareSupply;
using cspModCommon;
using cspModels;
using cspRepositories;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using SocketIOLib;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Services
{
    public class SockIOWebAppService : SockIOServiceBase, ISockIOWebAppService
    {
        /// <summary>
        /// Each injected service backs one group of socket events; the fields are readonly, so they
        /// keep the instances given to the constructor for the object's lifetime.
        /// </summary>
        private readonly IGetPatientService _getPatientService;
        private readonly IGetPrescriptionsService _getPrescriptionsService;
        private readonly IGetFirstChartsService _getFirstChartsService;
        private readonly IGetProgressNotesService _getProgressNotesService;
        private readonly IGetNursingRecordsService _getNursingRecordsService;
        private readonly IGetVitalSignsService _getVitalSignsService;
        private readonly IGetIOSheetsService _getIOSheetsService;
        private readonly IGetInsulinsService _getInsulinsService;
        private readonly IGetLabsService _getLabsService;
        private readonly IGetConsultationsService _getConsultationsService;
        private readonly IApiService _apiService;
        private readonly ICacheService _cacheService;
        private readonly IVsService _vsService;
        private readonly IGetWardsService _getWardsService;
        private readonly ITnoteService _tnoteService;

        public SockIOWebAppService(
            IGetPatientService getPatientService,
            IGetPrescriptionsService getPrescriptionsService,
            IGetFirstChartsService getFirstChartsService,
            IGetProgressNotesService getProgressNotesService,
            IGetNursingRecordsService getNursingRecordsService,
            IGetVitalSignsService getVitalSignsService,
            IGetIOSheetsService getIOSheetsService,
            IGetInsulinsService getInsulinsService,
            IGetLabsService getLabsService,
            IGetConsultationsService getConsultationsService,
            IApiService apiService,
            ICacheService cacheService,
            IVsService vsService,
            IGetWardsService getWardsService,
            ITnoteService tnoteService
        )
        {
            _getPatientService = getPatientService;
            _getPrescriptionsService = getPrescriptionsService;
            _getFirstChartsService = getFirstChartsService;
            _getProgressNotesService = getProgressNotesService;
            _getNursingRecordsService = getNursingRecordsService;
            _getVitalSignsService = getVitalSignsService;
            _getIOSheetsService = getIOSheetsService;
            _getInsulinsService = getInsulinsService;
            _getLabsService = getLabsService;
            _getConsultationsService = getConsultationsService;
            _apiService = apiService;
            _cacheService = cacheService;
            _vsService = vsService;
            _getWardsService = getWardsService;
            _tnoteService = tnoteService;
        }

        public override async Task Connect(string room)
        {

            // The base setup runs before any handler below is attached to _sock.
            await base.Connect(room);

            _sock.OnWinAccountVerification += _sock_OnWinAccountVerification;
            _sock.OnGetPatient += _sock_OnGetPatient;
            _sock.OnGetPatients += _sock_OnGetPatients;
            _sock.OnGetPrescriptions += _sock_OnGetPrescriptions;
            _sock.OnGetFirstCharts += _sock_OnGetFirstCharts;
            _sock.OnGetProgressNotes += _sock_OnGetProgressNotes;
            _sock.OnGetNursingRecords += _sock_OnGetNursingRecords;
            _sock.OnGetVitalSigns += _sock_OnGetVitalSigns;
            _sock.OnGetIOSheets += _sock_OnGetIOSheets;
            _sock.OnGetInsulins += _sock_OnGetInsulins;
            _sock.OnGetLabs += _sock_OnGetLabs;
            _sock.OnGetConsultations += _sock_OnGetConsultations;
            _sock.OnGetVssOfDay += _sock_OnGetVssOfDay;
            _sock.OnSaveVssOfDay += _sock_OnSaveVssOfDay;
            _sock.OnDeleteVs += _sock_OnDeleteVs;
            _sock.OnGetWards += _sock_OnGetWards;
            _sock.OnSaveTnote += _sock_OnSaveTnote;
            _sock.OnGetTnoteItems += _sock_OnGetTnoteItems;
            _sock.OnDeleteTnote += _sock_OnDeleteTnote;
            _sock.OnGetTnoteHistories += _sock_OnGetTnoteHistories;

            // The socket connects only after all handlers are attached, so each event already has
            // its handler when the connection opens.
            await _sock.Connect(new IOLSetting
            {
                Url = "https://sock.vendor.example/web-app"
            });
        }

        /// <summary>
        /// Tablet-note histories and deletes call the service directly with no reading-window
        /// check, unlike item lookups and saves.
        /// </summary>
        private void _sock_OnGetTnoteHistories(GetTnoteHistoriesDto dto, Action<GetTnoteHistoriesResult> callback)
        {

            Callback("태블릿 노트 히스토리 조회", () =>
            {
                var result = _tnoteService.GetHistories(dto);

                callback.Invoke(result);
            });
        }

        private void _sock_OnDeleteTnote(DeleteTnoteDto dto, Action<DeleteTnoteResult> callback)
        {

            Callback("태블릿 노트 삭제", () =>
            {
                var result = _tnoteService.DeleteTnote(dto);

                callback.Invoke(result);
            });
        }

        /// <summary>
        /// A single-patient lookup carries no date range, so it skips the reading-window logic used
        /// by the list and record queries.
        /// </summary>
        private void _sock_OnGetPatient(GetPatientDto dto, Action<Patient> callback)
        {
            Callback("환자 조회", () =>
            {
                var result = _getPatientService.GetPatient(dto);

                callback.Invoke(result);
            });
        }

        /// <summary>
        /// 열람 권한 검증 + 캐시 (300초)
        /// - 서버에서 가져온 열람 설정을 캐시에 저장 (5분)
        /// - 캐시 만료 시 자동으로 서버에서 새로운 값 가져옴
        /// - 동적 최소 열람 날짜 반환
        /// </summary>
        private bool TryGetMinYmd(string startYmd, bool isGumsa, out string newStartYmd)
        {
            // When the reading limit is off or no start date is given, callers get false and a
            // null out value, which tells them to leave the date unchanged.
            if (!modCommon.WSREC.UseReading || startYmd == null)
            {
                newStartYmd = null;
                return false;
            }

            // 1️⃣ 캐시에서 열람 설정 조회
            var readingCacheKey = CacheKeys.ReadingSettings;
            var settings = _cacheService.GetCache<WebAppSettingsReadingDto>(readingCacheKey);

            // 2️⃣ 캐시에 없거나 만료됐으면 서버에서 가져오기
            if (settings == null)
            {
                // This method is not async, so the API call blocks the current thread until it
                // finishes. The result is cached for 300 seconds, so a settings change on the
                // server can take up to five minutes to show here.
                settings =  _apiService.FetchReadingSettings().GetAwaiter().GetResult();

                // 📌 300초(5분) 캐시에 저장
                _cacheService.SetCache(readingCacheKey, settings, 300);
            }

            // 3️⃣ 항목별 열람 기간 선택
            var days = isGumsa ? settings.GumsaDays : settings.CommonDays;
            // Both dates are compared as strings, which orders them by date only when startYmd is
            // also in yyyyMMdd form. For example, with CommonDays 30, a start 45 days back sorts
            // before dynamicMin and is replaced by the date 30 days back, returning true. A start
            // 10 days back returns false with null.
            var dynamicMin = DateTime.Now.AddDays(-days).ToString("yyyyMMdd");

            // 4️⃣ 열람 가능 범위 계산
            if (startYmd.CompareTo(dynamicMin) < 0)
            {
                newStartYmd = dynamicMin; // startYmd를 dynamicMin으로 대체
                return true;
            }

            newStartYmd = null; // 열람 가능 범위 내
            return false;
        }

        /// <summary>
        /// Used by every date-ranged query handler below. The window check runs inside Callback, so
        /// a failed settings fetch is handled the same way as a failing data query. isGumsa is true
        /// only for descriptions starting with "검사결과"; among the handlers here, only the labs
        /// handler has one, so lab results use GumsaDays and the others use CommonDays.
        /// </summary>
        public void ReturnAckCallback<TDto, TResult>(
            string description,
            Func<TDto, TResult> getDataFunc,
            TDto dto,
            Action<TResult> callback
        ) where TDto : IYmdRange
        {
            Callback(description, () =>
            {
                // 열람 정보
                if (this.TryGetMinYmd(dto.StartYmd, description.StartsWith("검사결과"), out var newStartYmd))
                {
                    // The dto is changed in place before getDataFunc runs, so the query is
                    // narrowed to the allowed window instead of being refused.
                    dto.StartYmd = newStartYmd;
                }

                var result = getDataFunc(dto);
                callback.Invoke(result);
            });
        }

        private void _sock_OnGetTnoteItems(GetTnoteItemsDto dto, Action<GetTnoteItemsResult> callback)
        {
            Callback("태블릿 노트 아이템 조회", () =>
            {
                // The date is checked before the service call, so a day outside the window ends
                // the request with an exception and no items are read.
                ValidateReading(dto.Ymd);
                var result = _tnoteService.GetTnoteItems(dto);
                callback.Invoke(result);
            });
        }

        private void _sock_OnSaveTnote(SaveTnoteDto dto, Action<SaveTnoteResult> callback)
        {
            Callback("태블릿 노트 저장", () =>
            {
                // Checking first keeps a save for a day outside the window from reaching the
                // service at all.
                ValidateReading(dto.Ymd);
                var result = _tnoteService.SaveTnote(dto);
                callback.Invoke(result);
            });
        }

        private void _sock_OnGetWards(GetWardsDto dto, Action<GetWardsResult> callback)
        {
            Callback("병실현황판 조회", () =>
            {
                var result = _getWardsService.GetWards(dto);
                callback.Invoke(result);
            });
        }

        /// <summary>
        /// 열람 권한 검증
        /// - 권한 없음: SocketIOException 발생
        /// </summary>
        private void ValidateReading(string ymd)
        {
            // Single-day operations always use CommonDays. A true result means ymd sorts before
            // minYmd, which is a non-empty date different from ymd, so in practice the exception
            // is thrown whenever ymd falls before the window. A null ymd or a disabled limit never
            // throws.
            if (TryGetMinYmd(ymd, false, out var minYmd))
            {
                // minYmd가 null이 아닌 경우만 체크
                if (!string.IsNullOrEmpty(minYmd) && ymd != minYmd)
                {
                    throw new SocketIOException("열람 권한이 없습니다.", "reading");
                }
            }
        }

        private void _sock_OnDeleteVs(DeleteVsDto dto, Action<DeleteVsResult> callback)
        {
            Callback("바이탈 줄 삭제", () =>
            {
                // The same check guards deletes, so rows on days outside the window cannot be
                // removed.
                ValidateReading(dto.Ymd);
                var result = _vsService.DeleteVs(dto);

                callback.Invoke(result);
            });
        }

        private void _sock_OnSaveVssOfDay(SaveVssOfDayDto dto, Action<SaveVssOfDayResult> callback)
        {
            Callback("바이탈 당일 저장", () =>
            {
                ValidateReading(dto.Ymd);
                var result = _vsService.SaveVssOfDay(dto);

                callback.Invoke(result);
            });
        }

        private void _sock_OnGetVssOfDay(GetVssOfDayDto dto, Action<GetVssOfDayResult> callback)
        {
            Callback("바이탈 당일 조회", () =>
            {
                ValidateReading(dto.Ymd);
                var result = _vsService.GetVssOfDay(dto);

                callback.Invoke(result);
            });
        }

        private void _sock_OnGetConsultations(GetConsultationsDto dto, Action<GetConsultationsResult> callback)
        {
            // The date-ranged handlers from here down pass the service method as a delegate, so
            // the clamping in ReturnAckCallback applies to each of them the same way.
            ReturnAckCallback("협진 조회", _getConsultationsService.GetConsultations, dto, callback);
        }

        private void _sock_OnGetLabs(GetLabsDto dto, Action<GetLabsResult> callback)
        {
            // The "검사결과" prefix in this description is what selects GumsaDays instead of
            // CommonDays.
            ReturnAckCallback("검사결과 조회", _getLabsService.GetLabs, dto, callback);
        }

        private void _sock_OnGetInsulins(GetInsulinsDto dto, Action<GetInsulinsResult> callback)
        {
            ReturnAckCallback("인슐린 조회", _getInsulinsService.GetInsulins, dto, callback);
        }

        private void _sock_OnGetIOSheets(GetIOSheetsDto dto, Action<GetIOSheetsResult> callback)
        {
            ReturnAckCallback("IOSheet 조회", _getIOSheetsService.GetIOSheets, dto, callback);
        }

        private void _sock_OnGetVitalSigns(GetVitalSignsDto dto, Action<GetVitalSignsResult> callback)
        {
            ReturnAckCallback("VitalSign 조회", _getVitalSignsService.GetVitalSigns, dto, callback);

        }

        private void _sock_OnGetNursingRecords(GetNursingRecordsDto dto, Action<GetNursingRecordsResult> callback)
        {
            ReturnAckCallback("간호기록 조회", _getNursingRecordsService.GetNursingRecords, dto, callback);
        }

        private void _sock_OnGetProgressNotes(GetProgressNotesDto dto, Action<GetProgressNotesResult> callback)
        {
            ReturnAckCallback("경과기록 조회", _getProgressNotesService.GetProgressNotes, dto, callback);
        }

        private void _sock_OnGetFirstCharts(GetFirstChartsDto dto, Action<GetFirstChartsResult> callback)
        {
            ReturnAckCallback("초진차트 조회", _getFirstChartsService.GetFirstCharts, dto, callback);
        }

        private void _sock_OnGetPrescriptions(GetPrescriptionsDto dto, Action<GetPrescriptionsResult> callback)
        {
            ReturnAckCallback("처방내역 조회", _getPrescriptionsService.GetPrescriptions, dto, callback);
        }

        private void _sock_OnGetPatients(GetPatientsDto dto, Action<GetPatientsResult> callback)
        {
            ReturnAckCallback("환자리스트 조회", _getPatientService.GetPatients, dto, callback);
        }


        private void _sock_OnWinAccountVerification(WinAccountVerificationDto dto, Action<WinAccountVerificationResult> callback)
        {
            Callback("계정 로그인 인증", () =>
            {
                // A failed login throws before any department or member data is read, and the
                // message goes to the inherited Callback helper.
                if (!MemberRepository.VerifyLogin(dto.UserId, dto.Password))
                {
                    throw new Exception("계정 정보가 잘못됐습니다.");
                }

                var hanbangSaups = new List<HanbangSaup>();
                // Each entry from GetSaups is paired with a flag showing whether its department
                // setup has kSetup11 set to "Y".
                foreach (var saup in DoctorData.GetSaups(null))
                {
                    // The parse result is ignored; a non-numeric saup leaves kwaIndex at 0, so
                    // that entry reads the first WKSREC element.
                    int.TryParse(saup, out int kwaIndex);
                    var isHanbang = modCommon.WKSREC.ElementAtOrDefault(kwaIndex).kSetup11 == "Y";
                    var hanbangSaup = new HanbangSaup
                    {
                        Saup = saup,
                        IsHanbang = isHanbang
                    };

                    hanbangSaups.Add(hanbangSaup);
                }
                // The member record is looked up by the same UserId that passed verification, and
                // its name, bu and part fields are returned along with the per-department flags.
                var myInfo = MemberData.GetModel(dto.UserId, "*", null);

                callback.Invoke(new WinAccountVerificationResult
                {
                    Name = myInfo.name,
                    Bu = myInfo.bu,
                    Part = myInfo.part,
                    HanbangSaups = hanbangSaups
                });
            });
        }
    }
}
