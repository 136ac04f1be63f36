using ClickSocketDaemon.Utils;
using cspModCommon;
using SocketIOLib.WebApp.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClickSocketDaemon.Services
{
    public class GetVitalSignsService : IGetVitalSignsService
    {
        private readonly IVsService _vsService;

        public GetVitalSignsService(IVsService vsService)
        {
            _vsService = vsService;
        }

        public GetVitalSignsResult GetVitalSigns(GetVitalSignsDto dto)
        {
            return new GetVitalSignsResult(_vsService.GetVss(dto).Select(vs =>
            {
                var details = new List<VitalSignDetail>();
                Action<VitalSignDetail> AddVsDetail = args =>
                {
                    if (string.IsNullOrWhiteSpace(args.Value))
                    {
                        return;
                    }
                    details.Add(args);
                };

                AddVsDetail(new VitalSignDetail { Title = "최저혈압", Value = vs.Hulap1 });
                AddVsDetail(new VitalSignDetail { Title = "최고혈압", Value = vs.Hulap2 });
                AddVsDetail(new VitalSignDetail { Title = "맥박", Value = vs.Maekbak });
                AddVsDetail(new VitalSignDetail { Title = "호흡", Value = vs.Hohup });
                AddVsDetail(new VitalSignDetail { Title = "체온", Value = vs.Cheon });
                AddVsDetail(new VitalSignDetail { Title = "BST", Value = vs.Glucose });
                AddVsDetail(new VitalSignDetail { Title = "InTake", Value = vs.Intake });
                AddVsDetail(new VitalSignDetail { Title = "체중", Value = vs.Weight });
                AddVsDetail(new VitalSignDetail { Title = "신장", Value = vs.Height });
                AddVsDetail(new VitalSignDetail { Title = "BMI", Value = CalculateUtils.CalculateBMI(vs.Weight,vs.Height) });
                AddVsDetail(new VitalSignDetail { Title = "Urine", Value = vs.Urine });
                AddVsDetail(new VitalSignDetail { Title = "Stools", Value = vs.Stools });
                AddVsDetail(new VitalSignDetail { Title = "Fluid", Value = vs.Fluids });
                AddVsDetail(new VitalSignDetail { Title = "Blood", Value = vs.Blood });
                AddVsDetail(new VitalSignDetail { Title = "Aspiration", Value = vs.Aspiration });
                AddVsDetail(new VitalSignDetail { Title = "Drainage", Value = vs.Drainage });
                AddVsDetail(new VitalSignDetail { Title = "Vomitus", Value = vs.Vomitus });
                AddVsDetail(new VitalSignDetail { Title = "비고", Value = vs.Etc4, SpanCount = 2 });

                return new VitalSign
                {
                    Id = vs.Auto.ToString(),
                    WriteDateFullText = FormatUtil.GetDateFullText(vs.Ymd,vs.Time),
                    ManagerName = vs.Nurse,
                    Details = details
                };
            }));
        }
    }
}
