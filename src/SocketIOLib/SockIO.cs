/*
 * Bridges a Socket.IO server to in-process handlers. Connect builds one client from the resolved
 * URL, subscribes each request event and then connects. Each incoming request is read from its
 * first argument and handed, with a reply callback, to whichever C# event subscriber is attached
 * at that moment. It is answered through the Socket.IO acknowledgement with camelCase JSON, or
 * with an { error, code } object when the handler throws or is missing. The _client field is
 * shared by Connect, JoinRoom and DisConnect: JoinRoom emits only after Connect, and DisConnect
 * clears the field so later calls become no-ops.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SocketIOClient;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.QuestionnaireApp.Models;
using SocketIOLib.WebApp.Dto;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;

namespace SocketIOLib
{
    /// <summary>Socket.IO 연결 (URL 경로 = 네임스페이스, 이벤트 이름 = "On" 을 뺀 camelCase)</summary>
    public class SockIO
    {
        /// <summary>
        /// Used only for outgoing acks, where property names become camelCase (SaveCount goes out
        /// as saveCount); incoming requests go through Read with Newtonsoft defaults.
        /// </summary>
        private static readonly JsonSerializerSettings AckSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// Null before Connect and after DisConnect; JoinRoom and DisConnect work on a local copy,
        /// so the field being cleared meanwhile does not change the client they use.
        /// </summary>
        private SocketIO _client;

        /// <summary>
        /// Raised with true when the client connects and false when it disconnects, from the
        /// client's own event handlers.
        /// </summary>
        public event Action<bool> OnConnected;
        /// <summary>
        /// Raised for the server-pushed leaveRoom event; it has no reply callback and runs directly
        /// in the client's receive callback rather than on a worker task.
        /// </summary>
        public event Action<JoinRoomDto> OnLeaveRoom;

        // 문진표 (/hs)
        public event Action<SaveQuestionnaireDto, Action<SaveQuestionnaireResult>> OnSaveQuestionnaire;
        /// <summary>
        /// Each request event passes the deserialized request and a reply callback; only the first
        /// reply per request is sent, so with several subscribers the first to reply wins.
        /// </summary>
        public event Action<GetReceiptionPatientsDto, Action<List<ReceiptionPatient>>> OnGetReceiptionPatients;
        public event Action<GetQuestionnaireDto, Action<GetQuestionnaireResult>> OnGetQuestionnaire;
        public event Action<SaveLifestyleDto, Action<bool>> OnSaveLifestyle;
        public event Action<GetLifestyleDto, Action<GetLifestyleResult>> OnGetLifestyle;
        public event Action<SaveCancerDto, Action<bool>> OnSaveCancer;
        public event Action<GetCancerDto, Action<GetCancerResult>> OnGetCancer;

        // 모바일 접수 (/desk)
        public event Action<GetMobilePatientInfoDto, Action<GetMobilePatientInfoResult>> OnGetMobilePatientInfo;
        public event Action<GetMobileDoctorInfoDto, Action<GetMobileDoctorInfoResult>> OnGetMobileDoctorInfo;
        public event Action<GetMobilePatientCertDto, Action<GetMobilePatientCertResult>> OnGetMobilePatientCert;
        public event Action<ReceiveMobilePatientDto, Action<ReceiveMobilePatientResult>> OnReceiveMobilePatient;
        public event Action<CheckMobilePatientConsentDto, Action<CheckMobilePatientConsentResult>> OnCheckMobilePatientConsentDto;
        public event Action<SaveMobilePatientConsentDto, Action<SaveMobilePatientConsentResult>> OnSaveMobilePatientConsentDto;
        public event Action<FetchHealthCheckUpListDto, Action<FetchHealthCheckUpListResult>> OnFetchHealthCheckUpList;

        // 병동 웹앱 (/web-app)
        public event Action<WinAccountVerificationDto, Action<WinAccountVerificationResult>> OnWinAccountVerification;
        /// <summary>
        /// Replies with a single Patient rather than a list type, so the ack carries one object.
        /// </summary>
        public event Action<GetPatientDto, Action<Patient>> OnGetPatient;
        public event Action<GetPatientsDto, Action<GetPatientsResult>> OnGetPatients;
        public event Action<GetPrescriptionsDto, Action<GetPrescriptionsResult>> OnGetPrescriptions;
        public event Action<GetFirstChartsDto, Action<GetFirstChartsResult>> OnGetFirstCharts;
        public event Action<GetProgressNotesDto, Action<GetProgressNotesResult>> OnGetProgressNotes;
        public event Action<GetNursingRecordsDto, Action<GetNursingRecordsResult>> OnGetNursingRecords;
        public event Action<GetVitalSignsDto, Action<GetVitalSignsResult>> OnGetVitalSigns;
        public event Action<GetIOSheetsDto, Action<GetIOSheetsResult>> OnGetIOSheets;
        public event Action<GetInsulinsDto, Action<GetInsulinsResult>> OnGetInsulins;
        public event Action<GetLabsDto, Action<GetLabsResult>> OnGetLabs;
        public event Action<GetConsultationsDto, Action<GetConsultationsResult>> OnGetConsultations;
        public event Action<GetVssOfDayDto, Action<GetVssOfDayResult>> OnGetVssOfDay;
        public event Action<SaveVssOfDayDto, Action<SaveVssOfDayResult>> OnSaveVssOfDay;
        public event Action<DeleteVsDto, Action<DeleteVsResult>> OnDeleteVs;
        public event Action<GetWardsDto, Action<GetWardsResult>> OnGetWards;
        public event Action<SaveTnoteDto, Action<SaveTnoteResult>> OnSaveTnote;
        public event Action<GetTnoteItemsDto, Action<GetTnoteItemsResult>> OnGetTnoteItems;
        public event Action<DeleteTnoteDto, Action<DeleteTnoteResult>> OnDeleteTnote;
        public event Action<GetTnoteHistoriesDto, Action<GetTnoteHistoriesResult>> OnGetTnoteHistories;

        /// <summary>
        /// Order matters: _client must be set before Register runs because Register subscribes on
        /// it, and all subscriptions are made before ConnectAsync so a request arriving right after
        /// connecting already has a listener.
        /// </summary>
        public async Task Connect(IOLSetting setting)
        {
            // A new client is created on each call; the setting's URL path selects the namespace,
            // and ResolveUrl may swap its origin.
            _client = new SocketIO(ResolveUrl(setting.Url));
            _client.OnConnected += (s, e) => OnConnected?.Invoke(true);
            _client.OnDisconnected += (s, e) => OnConnected?.Invoke(false);
            _client.On("leaveRoom", response => OnLeaveRoom?.Invoke(Read<JoinRoomDto>(response)));

            // Each call passes the event's member name, from which the wire name is derived, and a
            // getter lambda instead of the delegate, so the subscriber list is read per request
            // and handlers attached or removed after Connect still take effect.
            Register(nameof(OnSaveQuestionnaire), () => OnSaveQuestionnaire);
            Register(nameof(OnGetReceiptionPatients), () => OnGetReceiptionPatients);
            Register(nameof(OnGetQuestionnaire), () => OnGetQuestionnaire);
            Register(nameof(OnSaveLifestyle), () => OnSaveLifestyle);
            Register(nameof(OnGetLifestyle), () => OnGetLifestyle);
            Register(nameof(OnSaveCancer), () => OnSaveCancer);
            Register(nameof(OnGetCancer), () => OnGetCancer);

            Register(nameof(OnGetMobilePatientInfo), () => OnGetMobilePatientInfo);
            Register(nameof(OnGetMobileDoctorInfo), () => OnGetMobileDoctorInfo);
            Register(nameof(OnGetMobilePatientCert), () => OnGetMobilePatientCert);
            Register(nameof(OnReceiveMobilePatient), () => OnReceiveMobilePatient);
            Register(nameof(OnCheckMobilePatientConsentDto), () => OnCheckMobilePatientConsentDto);
            Register(nameof(OnSaveMobilePatientConsentDto), () => OnSaveMobilePatientConsentDto);
            Register(nameof(OnFetchHealthCheckUpList), () => OnFetchHealthCheckUpList);

            Register(nameof(OnWinAccountVerification), () => OnWinAccountVerification);
            Register(nameof(OnGetPatient), () => OnGetPatient);
            Register(nameof(OnGetPatients), () => OnGetPatients);
            Register(nameof(OnGetPrescriptions), () => OnGetPrescriptions);
            Register(nameof(OnGetFirstCharts), () => OnGetFirstCharts);
            Register(nameof(OnGetProgressNotes), () => OnGetProgressNotes);
            Register(nameof(OnGetNursingRecords), () => OnGetNursingRecords);
            Register(nameof(OnGetVitalSigns), () => OnGetVitalSigns);
            Register(nameof(OnGetIOSheets), () => OnGetIOSheets);
            Register(nameof(OnGetInsulins), () => OnGetInsulins);
            Register(nameof(OnGetLabs), () => OnGetLabs);
            Register(nameof(OnGetConsultations), () => OnGetConsultations);
            Register(nameof(OnGetVssOfDay), () => OnGetVssOfDay);
            Register(nameof(OnSaveVssOfDay), () => OnSaveVssOfDay);
            Register(nameof(OnDeleteVs), () => OnDeleteVs);
            Register(nameof(OnGetWards), () => OnGetWards);
            Register(nameof(OnSaveTnote), () => OnSaveTnote);
            Register(nameof(OnGetTnoteItems), () => OnGetTnoteItems);
            Register(nameof(OnDeleteTnote), () => OnDeleteTnote);
            Register(nameof(OnGetTnoteHistories), () => OnGetTnoteHistories);

            await _client.ConnectAsync();
        }

        /// <summary>
        /// The field is cleared before the await, so a second call or a JoinRoom during
        /// disconnection sees null and returns; the client is disposed even if DisconnectAsync
        /// throws, and that exception still propagates.
        /// </summary>
        public async Task DisConnect()
        {
            var client = _client;
            if (client == null)
            {
                return;
            }
            _client = null;
            try
            {
                await client.DisconnectAsync();
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// Emits joinRoom with the room name as its only argument; with no client or no connection
        /// it returns an already completed task, so callers cannot tell the emit was skipped.
        /// </summary>
        public Task JoinRoom(string room)
        {
            var client = _client;
            if (client == null || !client.Connected)
            {
                return Task.CompletedTask;
            }
            return client.EmitAsync("joinRoom", room);
        }

        /// <summary> appSettings 의 SocketServerOrigin 이 있으면 URL 의 scheme://host[:port] 를 바꿉니다 (경로 = 네임스페이스 유지). </summary>
        private static string ResolveUrl(string url)
        {
            // Without this setting the URL from IOLSetting is used unchanged, and it may then be
            // relative.
            string origin = ConfigurationManager.AppSettings["SocketServerOrigin"];
            if (string.IsNullOrEmpty(origin))
            {
                return url;
            }
            // TrimEnd keeps the join to a single slash: an origin ending in '/' plus the path
            // '/hs' gives origin + '/hs', and any query string is kept. The URL must be absolute
            // here, because new Uri(url) throws on a relative string.
            return origin.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        /// <summary>
        /// Only the first event argument is read; its raw JSON text goes to Newtonsoft with default
        /// settings, which match property names case-insensitively, so camelCase keys from the
        /// client fill the PascalCase properties.
        /// </summary>
        private static T Read<T>(SocketIOResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.GetValue(0).GetRawText());
        }

        /// <summary> 요청 이벤트 하나를 등록합니다. 처리기는 수신 스레드를 막지 않도록 작업 스레드에서 실행합니다. </summary>
        private void Register<TDto, TResult>(string eventName, Func<Action<TDto, Action<TResult>>> getHandler)
        {
            // Drops the first two characters and lowercases the third: OnSaveQuestionnaire becomes
            // saveQuestionnaire and OnCheckMobilePatientConsentDto becomes
            // checkMobilePatientConsentDto. A name shorter than three characters throws.
            string name = char.ToLowerInvariant(eventName[2]) + eventName.Substring(3);
            _client.On(name, response => Task.Run(() =>
            {
                // Ensures at most one ack per request, whether the reply comes from a subscriber,
                // from a second subscriber or from the catch block after a reply has gone out.
                bool answered = false;
                void Ack(object value)
                {
                    if (answered)
                    {
                        return;
                    }
                    // Set before sending, so an exception from CallbackAsync reaches the catch
                    // below, whose error ack then returns early.
                    answered = true;
                    string json = JsonConvert.SerializeObject(value, AckSettings);
                    // The value is serialized by Newtonsoft with AckSettings and reparsed into a
                    // System.Text.Json element, so the ack carries the JSON produced here; the
                    // call blocks this worker task until the send completes.
                    response.CallbackAsync(System.Text.Json.JsonDocument.Parse(json).RootElement).GetAwaiter().GetResult();
                }

                try
                {
                    // The getter is read per request; with no subscriber the request is answered
                    // with the error object instead of being left without an ack.
                    var handler = getHandler() ?? throw new SocketIOException("처리할 수 없는 요청입니다: " + name);
                    // Exceptions thrown synchronously by the subscriber, and failures in Read, are
                    // caught below; a subscriber that never calls the reply callback leaves the
                    // request unanswered.
                    handler(Read<TDto>(response), result => Ack(result));
                }
                catch (Exception e)
                {
                    // code is the SocketIOException's Code, or null for any other exception, and a
                    // null code is still written as a property by the default serializer settings.
                    Ack(new { error = e.Message, code = (e as SocketIOException)?.Code });
                }
            }));
        }
    }
}
