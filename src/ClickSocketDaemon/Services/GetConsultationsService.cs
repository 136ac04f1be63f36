/*
 * Serves paged consultation lookups for the web app. The DTO's chart, date range and paging values
 * pass straight into the consult repository. Each returned row becomes a Consultation whose From
 * and To sides each carry three labelled header lines, plus the request or response text. One
 * FindDoctor resolves the room names for both sides and is disposed once the result list is built.
 */
using System.Linq;
using cspModels.Cs2002;
using ClickSocketDaemon.Lib.Converters;
using ClickSocketDaemon.Repositories;
using SocketIOLib.WebApp.Dto;
using ClickSocketDaemon.Utils;

namespace ClickSocketDaemon.Services
{
    public class GetConsultationsService : IGetConsultationsService
    {
        private readonly IConsultRepository _consultRepository;

        public GetConsultationsService(IConsultRepository consultRepository)
        {
            _consultRepository = consultRepository;
        }

        public GetConsultationsResult GetConsultations(GetConsultationsDto dto)
        {
            // The repository does the filtering and paging, and this method only reshapes what it
            // returns, so no matches give an empty list.
            var results = _consultRepository.Find(new FindConsultArgs
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                PageStartIndex = dto.PageStartIndex,
                Count = dto.Count
            });

            // ToList runs inside the using block, so every GetMyung call finishes before the
            // FindDoctor is disposed; returning a lazy Select from here would defer those calls
            // past disposal.
            using (var doctor = new FindDoctor())
            {
                // Both doctor lookups pass the start date res.Ymd, so the receiving side's room
                // name is also resolved as of the start date, not EndYmd.
                return new GetConsultationsResult(
                    results.Select(res => new Consultation
                    {
                        Id = res.Auto.ToString(),
                        Title = TextConverter.ConsultGubunToText(res.Gubun),
                        From = new ConsultationFrom
                        {
                            Headers = new System.Collections.Generic.List<ContentInfo>
                            {
                                new ContentInfo{ Title = "의뢰시작일자", Text = TextConverter.FormatDateShortText(res.Ymd) },
                                new ContentInfo{ Title = "유형", Text = TextConverter.YuhyungToText(res.Fromyuhyung) },
                                new ContentInfo{ Title = "진료실", Text = doctor.GetMyung(res.Fromjinchal, res.Ymd) }
                            },
                            Request = res.Request
                        },
                        To = new ConsultationTo
                        {
                            Headers = new System.Collections.Generic.List<ContentInfo>
                            {
                                new ContentInfo{ Title = "의뢰종료일자", Text = TextConverter.FormatDateShortText(res.EndYmd) },
                                new ContentInfo{ Title = "유형", Text = TextConverter.YuhyungToText(res.Toyuhyung) },
                                new ContentInfo{ Title = "진료실", Text = doctor.GetMyung(res.Tojinchal, res.Ymd) }
                            },
                            Response = res.ConConsult
                        }
                    }).ToList()
                );
            }
        }
    }
}
