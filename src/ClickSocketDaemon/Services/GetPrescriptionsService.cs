/*
 * Returns prescriptions for a chart in two repository passes: first a page of prescription dates
 * in descending order, then every row on those dates. Rows are grouped by date, saup, weibgu,
 * yuhyung and jinchal into one Prescription each. Each group is split by Gubun into diagnoses (C),
 * medical notes (A) and orders (B or D), and rows with any other Gubun are dropped. Chim and Hyul
 * fields are filled only when isHanbang is true.
 */
using System.Linq;
using ClickSocketDaemon.Repositories;
using cspModCommon;
using SocketIOLib.WebApp.Dto;
using ClickSocketDaemon.Lib.Converters;
using ClickSocketDaemon.Utils;

namespace ClickSocketDaemon.Services
{
    public class GetPrescriptionsService : IGetPrescriptionsService
    {
        private readonly IDdRepository _ddRepository;
        public GetPrescriptionsService(IDdRepository ddRepository)
        {
            _ddRepository = ddRepository;
        }

        public GetPrescriptionsResult GetPrescriptions(GetPrescriptionsDto dto)
        {
            // A missing chart number returns null, whereas a chart with no dates found returns an
            // empty list below.
            if (string.IsNullOrEmpty(dto.ChartNo)) return null;
            var isHanbang = modCommon.GetHanbangBySaup(dto.Saup);
            var ymds = _ddRepository.FindYmdsDesc(new FindPrescriptionArgs
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                Count = dto.Count,
                PageStartIndex = dto.PageStartIndex,
                Condition = dto.Condition,
                Weib = dto.Weib,
                IsHanbang = isHanbang
            });
          
            if (ymds.Count() == 0) return new GetPrescriptionsResult(new System.Collections.Generic.List<Prescription>());

            // This query passes no date range or paging, so the ymds list alone limits the rows.
            // The page size therefore applies to the date list from the first call rather than to
            // these rows.
            var finds = _ddRepository.FindByYmds(new FindPrescriptionArgs
            {
                Chart = dto.ChartNo,
                Condition = dto.Condition,
                Weib = dto.Weib,
                IsHanbang = isHanbang
            }, ymds);


            var query = from res in finds
                        group res by new
                        {
                            res.Ymd,
                            res.Saup,
                            res.Weibgu,
                            res.Yuhyung,
                            res.Jinchal
                        } into grp
                        select grp;

            // A single doctor finder serves every group, looking up each group's Jinchal and Ymd.
            var findDoctor = new cspModCommon.DoctorData.Find(cspModCommon.DoctorFindType.Query);
           
            return new GetPrescriptionsResult(query.Select(grp => {
                // The Id joins the five key parts with "|". For example, ymd "Y", saup "S", weibgu
                // "1", yuhyung "2" and jinchal "J" give "Y|S|1|2|J".
                var id = string.Join("|", grp.Key.Ymd, grp.Key.Saup, grp.Key.Weibgu, grp.Key.Yuhyung, grp.Key.Jinchal);
                
                return new Prescription
                {
                    Id = id,
                    IsHanbang = isHanbang,
                    Headers = new System.Collections.Generic.List<ContentInfo> {
                        new ContentInfo { Title = "일자", Text = FormatUtil.FormatDateShortText(grp.Key.Ymd) },
                        new ContentInfo { Title = "외/입", Text = grp.Key.Weibgu.WeibguToText() },
                        new ContentInfo { Title = "유형", Text = grp.Key.Yuhyung.YuhyungToText() },
                        new ContentInfo { Title = "진료실", Text = findDoctor.GetDoctorModel(grp.Key.Jinchal, grp.Key.Ymd).myung }
                    },
                    Diagnosises= grp.Where(res => res.Gubun == "C").Select(res => 
                        new RxDiagnosis { Code = res.Code, Name = res.Myung }).ToList(),
                    MedicalNotes = grp.Where(res => res.Gubun == "A").Select(res => 
                        new RxMedicalNote { Code = res.Code, Name = res.Myung }).ToList(),
                    Orders = grp.Where(res => res.Gubun == "B" || res.Gubun == "D").Select(dd =>
                    {
                        // The package check comes first, so a McSeq above zero makes a package
                        // even when Code is empty. For packages, Gupyeo "M" chooses PackageRx and
                        // any other value chooses PackageInjection. Only non-package rows with an
                        // empty code become ChargeComment, and the rest stay RX.
                        var isMixRx = dd.Gupyeo == "M";
                        var isPackage = dd.McSeq > 0;
                        OrderType orderType = OrderType.RX;
                        if(isPackage)
                        {
                            orderType = isMixRx ? OrderType.PackageRx: OrderType.PackageInjection;
                        } else if(string.IsNullOrEmpty(dd.Code))
                        {
                            orderType = OrderType.ChargeComment;
                        }

                        // Failed parses leave 0, so an empty Ilto gives a daily dose of 0 while
                        // "1.5" gives 1.5. Haesu and Chongto must be whole numbers, or they also
                        // become 0.
                        double.TryParse(dd.Ilto, out var dailyDose);
                        int.TryParse(dd.Haesu, out var frequency);
                        int.TryParse(dd.Chongto, out var day);
                        // When isHanbang is false, Chim and the three Hyul names are empty strings
                        // and HhyRepository is not queried.
                        return new RxOrder
                        {
                            Code = dd.Code,
                            Name = dd.Myung,
                            DailyDose = dailyDose,
                            Frequency = frequency,
                            Day = day,
                            Yongbup = dd.Yongbup,
                            OrderType = orderType,
                            Chim = isHanbang ? dd.Chim : "",
                            Hyul1 = isHanbang? HhyRepository.GetHyMyung(dd.Hyul1): "",
                            Hyul2 = isHanbang? HhyRepository.GetHyMyung(dd.Hyul2): "",
                            Hyul3 = isHanbang? HhyRepository.GetHyMyung(dd.Hyul3): ""
                        };
                    }).ToList()
                };
            }));
        }
    }
}
