/*
 * Fetches a page of intake/output sheet rows for one chart between the start and end dates and
 * maps each row into an IOSheet with nested intake and output groups. Dates and times go through
 * sFormat with fixed masks. Numeric measures pass through a helper that blanks zeros, while text
 * fields such as kinds, shift and writer are copied unchanged.
 */
using System.Linq;
using ClickSocketDaemon.Repositories;
using SocketIOLib.WebApp.Dto;
using cspCareSupply;
using System;

namespace ClickSocketDaemon.Services
{
    public class GetIOSheetsService : IGetIOSheetsService
    {

        private readonly INsIOSheetRepository _ioSheetRepository;
        public GetIOSheetsService(INsIOSheetRepository ioSheetRepository)
        {
            _ioSheetRepository = ioSheetRepository;

        }
        public GetIOSheetsResult GetIOSheets(GetIOSheetsDto dto)
        {
            // The chart, date range and paging values from the request are passed to the
            // repository unchanged.
            var finds = _ioSheetRepository.Find(new FindChartArgs {
                Chart = dto.ChartNo, 
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd, 
                PageStartIndex = dto.PageStartIndex, 
                Count = dto.Count });

            // Zero becomes an empty string so that unrecorded amounts show blank rather than "0".
            // Any other value uses the default ToString, so 250 gives "250" and 1.5 gives "1.5",
            // with the current culture's decimal separator.
            Func<double, string> zeroToNonText = (value) => value == 0 ? "" : value.ToString();

            // Stool frequency comes from Etc3 as raw text, while urine frequency is numeric and
            // blanked when zero. Fluid Cc and Kcal are read from InFluidCC and InFluid
            // respectively, and diet kind comes from InIndex.
            return new GetIOSheetsResult(finds.
                Select(res => new IOSheet {
                    Id = res.Auto.ToString(), 
                    ShortDateText =  cspModCommon.modCommon.sFormat(res.Ymd, "0000-00-00"),
                    TimeText =  cspModCommon.modCommon.sFormat(res.Time, "00:00"),
                    Shift = res.Shift,
                    Writer =res.Nurse,
                    Intake = new IntakeInfo {
                        Diet = new DietInfo {
                            Kind = res.InIndex,
                            G = zeroToNonText.Invoke( res.InDietG),
                            Kcal = zeroToNonText.Invoke( res.InDietCal)
                        },
                        Etc = new EtcInfo {
                            Content = res.InEtc,
                            Cc = zeroToNonText.Invoke( res.InEtcCC),
                            Kcal = zeroToNonText.Invoke( res.InEtcCal)
                        },
                        Water = new WaterInfo {
                            Cc = zeroToNonText.Invoke( res.InWater)
                        },
                        Fluid = new FluidInfo {
                            Kind = res.InFluidName,
                            Cc = zeroToNonText.Invoke( res.InFluidCC),
                            Kcal = zeroToNonText.Invoke( res.InFluid)
                        }
                    },
                    Outputs = new OutputsInfo {
                        Vomit = zeroToNonText.Invoke( res.OutVomit),
                        Stool = new StoolInfo {
                            Frequency = res.Etc3,
                            Cc = zeroToNonText.Invoke( res.OutStool)
                        },
                        Urine = new UrineInfo {
                            Frequency = zeroToNonText.Invoke( res.OutUrineFreq),
                            Cc = zeroToNonText.Invoke( res.OutUrine)
                        },
                        Etc =  zeroToNonText.Invoke( res.OutEtc)
                    },
                }));
        }

    }
}
