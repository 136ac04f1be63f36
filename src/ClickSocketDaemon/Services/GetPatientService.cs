/*
 * Builds patient lists for a request and resolves a single inpatient by chart number. GetPatients
 * picks its source from dto.Weib: for Weib.Ib it queries the joined ibwon repository and converts
 * each row with ConvertUtil.IbwonToPatient, and for any other value it maps WjBh rows by hand.
 * Both paths pass the same search, count, page-start and sort values. Both results then get
 * JinchalName filled from a doctor lookup. GetPatient searches only the joined ibwon repository
 * and throws SocketIOException when no row matches the chart.
 */
using ClickSocketDaemon.Lib.Converters;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Repositories;
using cspModCommon;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.WebApp.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClickSocketDaemon.Services
{
    public class GetPatientService : IGetPatientService
    {
        private readonly IJoinedIbwonRepository _joinedIbwonRepository;
        private readonly IWjBhRepository _wjBhRepository;

        public GetPatientService(IJoinedIbwonRepository joinedIbwonRepository, IWjBhRepository wjBhRepository)
        {
            _joinedIbwonRepository = joinedIbwonRepository;
            _wjBhRepository = wjBhRepository;
        }

        public GetPatientsResult GetPatients(GetPatientsDto dto)
        {
            List<Patient> patients;
            if (dto.Weib == Weib.Ib)
            {
                patients = GetIbPatients(dto);
            }
            else
            {
                patients = GetAllPatients(dto);
            }
            // Runs after either branch, so patients from both sources get JinchalName filled the
            // same way.
            SetJinchalNames(patients);

            return new GetPatientsResult(patients);
        }

        private List<Patient> GetIbPatients(GetPatientsDto dto)
        {
            var ibPatients = _joinedIbwonRepository.Find(new FindArgs
            {
                SearchString = dto.SearchString,
                Count = dto.Count,
                PageStartIndex = dto.PageStartIndex,
                Sort = dto.Sort
            });

            return ibPatients.Select(ConvertUtil.IbwonToPatient).ToList();
        }

        private List<Patient> GetAllPatients(GetPatientsDto dto)
        {
            var wjBhModels = _wjBhRepository.FindAll(new FindArgs
            {
                SearchString = dto.SearchString,
                Count = dto.Count,
                PageStartIndex = dto.PageStartIndex,
                Sort = dto.Sort
            });

            // Id and ChartNo both take the chart value, and YuhyungName is turned into text from
            // the code. IbYmd and WardName are left as empty strings on this path.
            return wjBhModels.Select(wj => new Patient
            {
                Id = wj.Chart,
                ChartNo = wj.Chart,
                SuName = wj.SuName,
                Sex = wj.Sex,
                Birthday = wj.Birthday,
                Jinchal = wj.Jinchal,
                IbYmd = "",
                WardName = "",
                YuhyungName = TextConverter.YuhyungToText(wj.Yuhyung)
            }).ToList();
        }

        private void SetJinchalNames(List<Patient> pinfos)
        {
            // The doctor is looked up against today's date as an eight-digit yyyyMMdd string, not
            // against a date from the patient row.
            var ymd = DateTime.Now.ToString("yyyyMMdd");
            var findDoctor = new DoctorData.Find(DoctorFindType.Oper);
            // A null list is skipped by the null-conditional call. For every patient, myung is
            // read straight from the model that GetDoctorModel returns for its Jinchal.
            pinfos?.ForEach(pi => pi.JinchalName = findDoctor.GetDoctorModel(pi.Jinchal, ymd).myung);
        }

        public Patient GetPatient(GetPatientDto dto)
        {
            var ibwon = _joinedIbwonRepository.FindFirst(new FindArgs { Chart = dto.ChartNo });

            // Unlike the list methods, a missing single patient is an error rather than an empty
            // result.
            if (ibwon is null)
            {
                throw new SocketIOException("입원환자 정보를 찾을 수 없습니다.", "");
            }

            return ConvertUtil.IbwonToPatient(ibwon);
        }
    }
}
