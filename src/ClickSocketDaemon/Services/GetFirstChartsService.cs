/*
 * Turns each first-chart record from the repository into a FirstChart with two header entries and
 * a detail list built from ten text sections. Detail entries keep a fixed order and skip blank
 * sections, so a record with only Cc and Diag filled yields two details. Mapping happens inside a
 * LINQ Select, so each record is mapped when the resulting sequence is enumerated.
 */
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Utils;
using SocketIOLib.WebApp.Dto;
using System.Linq;

namespace ClickSocketDaemon.Services
{
    public class GetFirstChartsService : IGetFirstChartsService
    {
        private readonly IFirstChartRepository _firstChartRepository;
        public GetFirstChartsService(IFirstChartRepository firstChartRepository)
        {
            _firstChartRepository = firstChartRepository;
        }

        public GetFirstChartsResult GetFirstCharts(GetFirstChartsDto dto)
        {
            return new GetFirstChartsResult(_firstChartRepository.Find(dto)
                .Select(res => {
                    var details = new System.Collections.Generic.List<ContentInfo>();
                    // Adds a section only when its text has non-whitespace content, so null, empty
                    // and whitespace-only texts are dropped rather than sent as empty entries.
                    System.Action<ContentInfo> add = (args) => {
                        if (string.IsNullOrWhiteSpace(args.Text)) return;
                        details.Add(args);
                    };
                    add(new ContentInfo { Title = "C/C", Text = res.Cc });
                    add(new ContentInfo { Title = "P/I", Text = res.Pi });
                    add(new ContentInfo { Title = "P/Hx", Text = res.Phx });
                    add(new ContentInfo { Title = "S/Hx", Text = res.Shx });
                    add(new ContentInfo { Title = "F/Hx", Text = res.Fhx });
                    add(new ContentInfo { Title = "ROS", Text = res.Ros });
                    add(new ContentInfo { Title = "PLAN", Text = res.Plan });
                    add(new ContentInfo { Title = "SE", Text = res.Se });
                    add(new ContentInfo { Title = "LAB", Text = res.Lab });
                    add(new ContentInfo { Title = "DIAG", Text = res.Diag });  

                    // A new FindDoctor is created for every record and disposed once that record's
                    // FirstChart is built. It serves only the doctor-name lookup by Jinchal and
                    // Fymd below.
                    using (var findDoctor = new FindDoctor())
                    {
                        // A Weibgu equal to "1" selects the first label, and any other value, null
                        // included, selects the second.
                        return new FirstChart { Id = res.Auto.ToString(), WriteDateFullText = FormatUtil.GetDateFullText(res.Fymd, res.Time),
                            Headers = new System.Collections.Generic.List<ContentInfo>
                            {
                                new ContentInfo { Title = "외/입", Text = res.Weibgu == "1" ? "입원" : "외래" },
                                new ContentInfo { Title = "진료실", Text = findDoctor.GetMyung( res.Jinchal, res.Fymd) },
                            },
                            Details = details
                        };
                    }
                }));
        }
    }

}
