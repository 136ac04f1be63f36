/*
 * Reads one chart's progress notes within a date range, filtered by search words, and maps them to
 * ProgressNote objects. The SQL condition is built as a string. Each word and each string
 * parameter goes through MySqlHelper.EscapeString after null is turned into "". Rows with prog_dc
 * = '1' are left out. Results come newest first by date and time and are paged with LIMIT.
 */
using ClickSocketDaemon.Lib.Converters;
using ClickSocketDaemon.Utils;
using cspModCommon;
using MySql.Data.MySqlClient;
using SocketIOLib.WebApp.Dto;
using System.Linq;

namespace ClickSocketDaemon.Services
{
    public class GetProgressNotesService : IGetProgressNotesService
    {
        public GetProgressNotesResult GetProgressNotes(GetProgressNotesDto dto)
        {
            // Each search word becomes a LIKE clause on prog_progress, and
            // QueryBuilder.WordsToQuery builds the combined condition that leads the WHERE text
            // below.
            var whereWord = QueryBuilder.WordsToQuery(dto.SearchWords, word => $@"prog_progress LIKE '%{MySqlHelper.EscapeString(word ?? "")}%'");

            // The date bounds compare as strings and are inclusive. LIMIT takes PageStartIndex as
            // the offset, so PageStartIndex 20 with Count 10 returns the 21st to 30th matching
            // rows.
            var progressNoteModels = ProgressNoteData.GetList(
                "prog_auto, prog_ymd, prog_time, prog_yuhyung, prog_progress, prog_username, prog_jinchal",
                $"{whereWord} AND prog_chart = '{MySqlHelper.EscapeString(dto.ChartNo ?? "")}' AND prog_ymd >= '{MySqlHelper.EscapeString(dto.StartYmd ?? "")}' AND prog_ymd <= '{MySqlHelper.EscapeString(dto.EndYmd ?? "")}' " +
                $"AND prog_dc <> '1' ORDER BY prog_ymd DESC, prog_time DESC LIMIT {dto.PageStartIndex}, {dto.Count}"
            , false);

            // The member and doctor lookups supply Writer from the username and DoctorName from
            // jinchal as of the note's own date.
            using (var findMember = new FindMember())
            using (var findDoctor = new FindDoctor())
            {
                return new GetProgressNotesResult(progressNoteModels.Select(p => new ProgressNote
                {
                    Id = p.auto.ToString(),
                    WriteDateFullText = FormatUtil.GetDateFullText(p.ymd, p.time),
                    TypeName = TextConverter.YuhyungToText(p.yuhyung),
                    Detail = p.progress,
                    Writer = findMember.GetNameById(p.username),
                    DoctorName = findDoctor.GetName(p.jinchal, p.ymd)
                }));
            }
        }
    }
}
