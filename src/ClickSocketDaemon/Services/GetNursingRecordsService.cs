/*
 * Searches nursing notes for one chart and date range, newest first, optionally filtered by words
 * matched against either note column. Each row maps to a NursingRecord whose details list only the
 * non-blank problem and activity texts.
 */
using System.Linq;
using SocketIOLib.WebApp.Dto;
using cspCareSupply;
using ClickSocketDaemon.Utils;

namespace ClickSocketDaemon.Services
{
    public class GetNursingRecordsService : IGetNursingRecordsService
    {
        public GetNursingRecordsResult GetNursingRecords(GetNursingRecordsDto dto)
        {
            var searchQuery = QueryBuilder.WordsToQuery(dto.SearchWords, (word) => $"ns_neyong1 LIKE '%{EscapeSql(word)}%' OR ns_neyong2 LIKE '%{EscapeSql(word)}%'");

            // Rows whose ns_dc equals '1' are excluded. Ordering by date and then time, both
            // descending, puts the latest note first.
            var finds = cspModCommon.NsData.GetList("ns_auto, ns_ymd, ns_time, ns_nurse, ns_neyong1, ns_neyong2"
                , $"{searchQuery} AND ns_chart = '{EscapeSql(dto.ChartNo)}' AND ns_ymd >= '{ EscapeSql(dto.StartYmd) }' AND ns_ymd <= '{ EscapeSql(dto.EndYmd) }' AND ns_dc <> '1' ORDER BY ns_ymd DESC, ns_time DESC LIMIT { dto.PageStartIndex }, { dto.Count }", false);

            return new GetNursingRecordsResult(finds.Select(ns =>
            {
                var details = new System.Collections.Generic.List<NursingDetail>();
                if (!string.IsNullOrWhiteSpace(ns.neyong1))
                    details.Add(new NursingDetail { Title = "간호 문제", Detail = ns.neyong1 });
                if (!string.IsNullOrWhiteSpace(ns.neyong2))
                    details.Add(new NursingDetail { Title = "간호 활동", Detail = ns.neyong2 });

                return new NursingRecord
                {
                    Id = ns.auto.ToString(),
                    WriteDateFullText = FormatUtil.GetDateFullText(ns.ymd, ns.time),
                    NurseName = ns.nurse,
                    Details = details
                };
            }));
        }

        /// <summary>
        /// Doubles backslashes first and then single quotes, so a'b becomes a''b and a\b becomes
        /// a\\b. A null value returns null, which interpolates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
