/*
 * Reads, saves, updates, deletes and pages vital-sign rows for a chart through IVsRepository,
 * mapping between entities and web DTOs with AutoMapperConfig. SaveVssOfDay compares the rows
 * submitted for one day with the stored rows, inserts new rows stamped with admission data and
 * updates changed ones. Each write is logged through CsLog. When at least one row was written, the
 * admission details are passed to NstprService.SaveFromVs.
 */
using cspMiddleware;
using cspModCommon;
using cspModels.Cs2002;
using ClickSocketDaemon.Repositories;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.WebApp.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Vs = cspModels.Cs2002.Vs;

namespace ClickSocketDaemon.Services
{
    public class VsService : IVsService
    {
        private readonly IVsRepository _vsRepository;

        public VsService(IVsRepository vsRepository)
        {
            _vsRepository = vsRepository;
        }

        public GetVssOfDayResult GetVssOfDay(GetVssOfDayDto dto)
        {
            var vss = _vsRepository.GetByDay(dto.ChartNo, dto.Ymd);
            // Stored rows for the chart and day are converted into the web DTO shape.
            var mappedVss = AutoMapperConfig.MapEnumerable<Vs, SocketIOLib.WebApp.Dto.Vs>(vss);
            return new GetVssOfDayResult(mappedVss);
        }

        public SaveVssOfDayResult SaveVssOfDay(SaveVssOfDayDto dto)
        {
            var originalVss = _vsRepository.GetByDay(dto.ChartNo, dto.Ymd);
            // A row is new only if its Auto matches no stored row, it has a time, and it fills at
            // least one data field besides time and nurse.
            var newVss = dto.Vss.Where(vs => !originalVss.Any(origin => origin.Auto == vs.Auto) && vs.HasTime && vs.FilledDataFieldsWithoutTimeAndNurse.Any());
            // A row is an update only if its Auto matches a stored row and at least one filled
            // field differs from the stored value.
            var updateVss = dto.Vss.Where(dtoVs => 
            {
                var vs = originalVss?.Where(original => original.Auto == dtoVs.Auto).FirstOrDefault();
                if(vs == null)
                {
                    return false;
                }
                return HasNewData(dtoVs, vs);
            });

            var it = clsIt.GetIbwonData(dto.ChartNo, dto.Ymd, "*");
            // Both queries are materialized here, so the BMI values set next land on the same DTO
            // objects that are later saved.
            var newVssList = newVss.ToList();
            var updateVssList = updateVss.ToList();

            SetBMI(newVssList);
            SetBMI(updateVssList);

            // Inserts run before updates. If there is no admission record, SaveVss throws, and
            // then nothing is updated and nothing is passed to NstprService.
            if(newVssList.Count > 0)
            {
                SaveVss(dto, newVssList, it);
            }
            if(updateVssList.Count > 0)
            {
                UpdateVss(dto, updateVssList, originalVss);
            }

            // Success means at least one insert or update; otherwise the result carries the
            // "nothing saved" message.
            bool isSuccess = newVssList.Count > 0 || updateVssList.Count > 0;
            if (isSuccess)
            {
                NstprService.SaveFromVs(new()
                {
                    Chart = dto.ChartNo,
                    Ymd = dto.Ymd,
                    UserId = dto.UserId,
                    BsCode = it.bsCode,
                    FIbymd = it.fymd,
                    Jinchal = it.jinchal,
                    Nai = modCommon.AgeCalculate2(dto.Ymd, it.birthDay).ToString(),
                    Saup = it.saup,
                    Suname = it.suname,
                    Yuhyung = it.yuhyung,
                    Sex = it.sex,
                });
            }
            return new SaveVssOfDayResult(isSuccess, newVssList.Count, updateVssList.Count, !isSuccess ? "저장된 항목이 없습니다." : "");
        }

        private void SetBMI(List<SocketIOLib.WebApp.Dto.Vs> vss)
        {
            vss.ForEach(vs =>
            {
                // Recomputed from weight and height on every saved or updated row, replacing any
                // BMI that was sent.
                vs.Bmi = CalculateUtils.CalculateBMI(vs.Weight, vs.Height);
            });
        }

        private void SaveVss(SaveVssOfDayDto dto, List<SocketIOLib.WebApp.Dto.Vs> newVss, clsIt.Itch it)
        {

            if (string.IsNullOrEmpty(it.ibYmd))
            {
                throw new SocketIOException("해당 환자는 입원정보가 없습니다.");
            }
            else
            {
                foreach (var vs in newVss)
                {
                    var newVsData = Mapping(vs, it, dto.Ymd, dto.UserId);
                    // The new row's Auto returned by the repository is the key used in the insert
                    // log.
                    var vsAuto = _vsRepository.Save(newVsData);

                    SaveLog(SaveLogKind.TYPE_INSERT, dto.UserId, vsAuto);

                }
            }
        }

        private void UpdateVss(SaveVssOfDayDto dto, List<SocketIOLib.WebApp.Dto.Vs> updateVss, IEnumerable<Vs> originalVss)
        {

            foreach (var vs in updateVss)
            {
                // The whole DTO row is mapped and written, not only the fields that changed.
                _vsRepository.Update(AutoMapperConfig.MapSingle<SocketIOLib.WebApp.Dto.Vs, Vs>(vs));

                SaveLog(SaveLogKind.TYPE_UPDATE, dto.UserId, vs.Auto);
            }
        }

        private void SaveLog(SaveLogKind saveLogKind, string userId, long vsAuto)
        {
            // The log condition targets one row; for example, Auto 42 gives "AND vs_auto = 42".
            CsLog.Save("cs2002", "vs", saveLogKind, userId, $"AND vs_auto = {vsAuto}");
        }

        /// <summary>
        /// Copies the patient identity, doctor, admission date and ward code from the admission
        /// record onto the mapped row, and records the user as its author.
        /// </summary>
        private Vs Mapping(SocketIOLib.WebApp.Dto.Vs dtoVs, clsIt.Itch it, string ymd, string userId)
        {
            var mappedVs = AutoMapperConfig.MapSingle<SocketIOLib.WebApp.Dto.Vs, Vs>(dtoVs);
            mappedVs.Saup = it.saup;
            mappedVs.Chart = it.chart;
            mappedVs.Yuhyung = it.yuhyung;
            mappedVs.Suname = it.suname;
            mappedVs.Jinchal = it.jinchal;
            mappedVs.Ymd = ymd;
            mappedVs.Ibymd = it.fymd;
            mappedVs.Bscode = it.bsCode;
            mappedVs.Username = userId;
            return mappedVs;
        }

        /// <summary>
        /// Each filled field name must exist as a property on both types. Values are compared as
        /// strings, so "36.5" against a stored "36.8" counts as new data, while non-string values
        /// read as null on both sides and never count.
        /// </summary>
        private bool HasNewData(SocketIOLib.WebApp.Dto.Vs dtoVs, Vs vs)
        {
            foreach(var field in dtoVs.FilledDataFields)
            {
                var dtoValue = dtoVs.GetType().GetProperty(field).GetValue(dtoVs) as string;
                var dbValue = vs.GetType().GetProperty(field).GetValue(vs) as string;
                if(dtoValue != dbValue)
                {
                    return true;
                }
            }
            return false;
        }

        public DeleteVsResult DeleteVs(DeleteVsDto dto)
        {
            // Success is reported whenever Delete returns.
            this._vsRepository.Delete(dto.VsAuto, dto.UserId);
            return new DeleteVsResult()
            {
                Success = true
            };
        }

        public IEnumerable<Vs> GetVss(GetVitalSignsDto dto)
        {
            // Returns one page of rows for the chart between the start and end dates, starting at
            // PageStartIndex and at most Count rows long.
            return _vsRepository.GetVss(new()
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                PageStartIndex = dto.PageStartIndex,
                Count = dto.Count,
            });
        }
    }
}
