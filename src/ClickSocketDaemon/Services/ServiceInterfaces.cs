/*
 * Defines the enums and service contracts that the daemon's container wires up. Three socket
 * interfaces derive from ISockIOService without adding members, which lets Program.BuildServices
 * register a separate singleton under each type. ICacheService stores values under a CacheKeys
 * entry with an expiry in seconds. Most web-app services turn one dto into one result object.
 */
using ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ClickSocketDaemon.Services
{
    public enum SocketIOType
    {
        Questionnaire,
        ClickDesk,
        WebApp
    }

    /// <summary>
    /// Keys for ICacheService; because they are enum values, two callers cannot drift apart on a
    /// misspelled string key.
    /// </summary>
    public enum CacheKeys
    {
        ReadingSettings,
        Wards
    }

    public interface ISockIOService
    {
        /// <summary>
        /// Subscribers receive log text, a string when a room loads, a signal when a room is left,
        /// and connection state changes as a bool.
        /// </summary>
        event Action<string> OnLogging;
        event Action OnLeaveRoom;
        event Action<string> OnLoadRoom;
        event Action<bool> OnConnectChanged;
        /// <summary>
        /// Connect takes the room to join. Like Disconnect, it returns a Task that the caller
        /// awaits to see completion or failure.
        /// </summary>
        Task Connect(string room);
        Task Disconnect();
    }

    public interface ISockIOHsService : ISockIOService { }

    public interface ISockClickDeskHsService : ISockIOService { }

    public interface ISockIOWebAppService : ISockIOService { }

    public interface IApiService
    {
        Task<HsUser> FetchSignIn(SignInDto dto);
        Task<WebAppSettingsReadingDto> FetchReadingSettings();
    }

    public interface ICacheService
    {
        /// <summary>
        /// The expiry is an int count of seconds, given on each SetCache call.
        /// </summary>
        void SetCache<T>(CacheKeys key, T value, int expirationInSeconds);
        T GetCache<T>(CacheKeys key);
        void RemoveCache(CacheKeys key);
    }

    public interface IGetPatientService
    {
        Patient GetPatient(GetPatientDto dto);
        /// <summary>
        /// GetPatient returns the Patient entity directly, while GetPatients returns a
        /// GetPatientsResult.
        /// </summary>
        GetPatientsResult GetPatients(GetPatientsDto dto);
    }

    public interface IGetPrescriptionsService { GetPrescriptionsResult GetPrescriptions(GetPrescriptionsDto dto); }

    public interface IGetFirstChartsService { GetFirstChartsResult GetFirstCharts(GetFirstChartsDto dto); }

    public interface IGetProgressNotesService { GetProgressNotesResult GetProgressNotes(GetProgressNotesDto dto); }

    public interface IGetNursingRecordsService { GetNursingRecordsResult GetNursingRecords(GetNursingRecordsDto dto); }

    public interface IGetVitalSignsService { GetVitalSignsResult GetVitalSigns(GetVitalSignsDto dto); }

    public interface IGetIOSheetsService { GetIOSheetsResult GetIOSheets(GetIOSheetsDto dto); }

    public interface IGetInsulinsService { GetInsulinsResult GetInsulins(GetInsulinsDto dto); }

    public interface IGetLabsService { GetLabsResult GetLabs(GetLabsDto dto); }

    public interface IGetWardsService { GetWardsResult GetWards(GetWardsDto dto); }

    public interface IVsService
    {
        GetVssOfDayResult GetVssOfDay(GetVssOfDayDto dto);
        SaveVssOfDayResult SaveVssOfDay(SaveVssOfDayDto dto);
        DeleteVsResult DeleteVs(DeleteVsDto dto);
        /// <summary>
        /// Unlike the other three methods, GetVss returns raw cspModels.Cs2002.Vs rows and reuses
        /// the GetVitalSignsDto of IGetVitalSignsService.
        /// </summary>
        IEnumerable<cspModels.Cs2002.Vs> GetVss(GetVitalSignsDto dto);
    }

    /// <summary>
    /// Each tnote operation has its own dto and result pair.
    /// </summary>
    public interface ITnoteService
    {
        GetTnoteHistoriesResult GetHistories(GetTnoteHistoriesDto dto);
        DeleteTnoteResult DeleteTnote(DeleteTnoteDto dto);
        GetTnoteItemsResult GetTnoteItems(GetTnoteItemsDto dto);
        SaveTnoteResult SaveTnote(SaveTnoteDto dto);
    }
}
