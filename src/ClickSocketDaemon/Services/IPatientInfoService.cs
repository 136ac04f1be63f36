/*
 * Patient-record queries the web app can request, most taking a DTO with chart, date range and
 * paging values and returning lists of web-app models; the login check returns a status object
 * instead.
 */
using System.Collections.Generic;
using SocketIOLib.ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Services
{
    public interface IPatientInfoService
    {
        Certification GetCertification(CertificationDto dto);

        List<BasicExam> GetBasicExams(GetBasicExamDto dto);

        List<ProgressNote> GetProgressNotes(GetProgressNotesDto dto);

        List<PtProgress> GetPtProgresses(GetPtProgressDto dto);

        List<Scan> GetScans(GetScanDto dto);

        List<ScanImage> GetScanImages(GetScanImageDto dto);

        List<ObservationChart> GetObservationChart(GetObservationChartDto dto);
    }
}
