/*
 * Loads a page of insulin records for one chart and date range, then groups them by Ymd so that
 * each Insulin entry holds one day's records. The day's manager name comes from the first record
 * in the group, looked up through FindMember. Every record in the group becomes an InsulinDetail.
 */
using System.Linq;
using ClickSocketDaemon.Repositories;
using cspModCommon;
using cspRepositories;
using SocketIOLib.WebApp.Dto;
using ClickSocketDaemon.Utils;

namespace ClickSocketDaemon.Services
{
    public class GetInsulinsService : IGetInsulinsService
    {
        private readonly IInsulinRepository _insulinRepository;
        public GetInsulinsService(IInsulinRepository insulinRepository)
        {
            _insulinRepository = insulinRepository;
        }

        public GetInsulinsResult GetInsulins(GetInsulinsDto dto)
        {
            var finds = _insulinRepository.Find(new FindChartArgs
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                PageStartIndex = dto.PageStartIndex,
                Count = dto.Count
            });
            MemberRepository.GetIdAndNames();
            var query = from res in finds
                        group res by res.Ymd;
            using (var findMember = new FindMember())
            {
                return new GetInsulinsResult(query.Select(gr =>
                {
                    // A group is never empty, so First() cannot throw here. Only the first
                    // record's Inuser names the manager, even if other records that day differ.
                    var firstItem = gr.First();
                    // Time is left-padded with spaces to four characters and cut to its first
                    // four, so "930" becomes " 930" and "093015" becomes "0930" before sFormat
                    // applies the "00:00" mask.
                    var details = gr.Select(res => new InsulinDetail
                    {
                        Id = res.Auto.ToString(),
                        Blood = res.Blood,
                        Code = res.Yscode,
                        Memo = res.Memo,
                        Name = res.Myung,
                        Part = res.Part,
                        TimeText = cspModCommon.modCommon.sFormat(res.Time.PadLeft(4).Substring(0, 4), "00:00"),
                        Urine = res.Urine,
                        Volume = res.Volume.ToString()
                    });

                    // The group key Ymd also serves as the Insulin Id.
                    return new Insulin
                    {
                        Id = gr.Key,
                        WriteDateShortText = cspModCommon.modCommon.sFormat(gr.Key, "0000-00-00"),
                        ManagerName = findMember.GetNameById(firstItem.Inuser),
                        Details = details.ToList()
                    };
                }));
            }
        }
    }
}
