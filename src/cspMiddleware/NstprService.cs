/*
 * Fills one nstpr row per chart and day from that day's vs rows plus the patient details passed
 * in. SaveFromVs reads the rows in time order and picks the vital and glucose rows separately into
 * slots 1 to 4. It then updates the earliest matching nstpr row, or inserts one, and records the
 * action in cslog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dapper;
using cspModCommon;
using cspModels.Cs2002;

namespace cspMiddleware
{
    public class NstprSaveArgs
    {
        public string Chart { get; set; }
        public string Ymd { get; set; }
        public string UserId { get; set; }
        public string BsCode { get; set; }
        public string FIbymd { get; set; }
        public string Jinchal { get; set; }
        public string Nai { get; set; }
        public string Saup { get; set; }
        public string Suname { get; set; }
        public string Yuhyung { get; set; }
        public string Sex { get; set; }
    }

    /// <summary>
    /// 관찰기록지(nstpr)의 그날 행을 그날 활력징후(vs)로 채웁니다:
    /// 시간순 앞 네 건의 혈압/맥박/호흡/체온/측정시간, 혈당이 있는 앞 네 건의 혈당/시간, 환자 정보.
    /// </summary>
    public static class NstprService
    {
        /// <summary>
        /// Each value has this many numbered ntpr_ columns, so changing it needs matching columns
        /// in nstpr.
        /// </summary>
        private const int SlotCount = 4;

        public static void SaveFromVs(NstprSaveArgs args)
        {
            using (var connection = MyConnection.CreateConnection())
            {
                // The queries use table names without a database prefix, so the connection
                // switches to cs2002 first.
                connection.ChangeDatabase("cs2002");

                // Rows with vs_dc '1' are skipped, and ties on vs_time fall back to vs_auto so the
                // pick stays stable.
                var vss = connection.Query<Vs>(@"
SELECT vs_auto AS Auto, vs_time AS Time, vs_hulap1 AS Hulap1, vs_hulap2 AS Hulap2, vs_maekbak AS Maekbak,
       vs_hohup AS Hohup, vs_cheon AS Cheon, vs_glucose AS Glucose
FROM vs
WHERE vs_chart = @Chart
AND vs_ymd = @Ymd
AND vs_dc <> '1'
ORDER BY vs_time, vs_auto", args).ToList();

                // Vital and glucose rows are chosen on their own. Example: for rows A (Hulap
                // only), B (Glucose only) and C (both), the vital slots get A and C and the
                // glucose slots get B and C. A fifth matching row is dropped.
                var vitals = vss.Where(vs => HasValue(vs.Hulap1, vs.Hulap2, vs.Maekbak, vs.Hohup, vs.Cheon)).Take(SlotCount).ToList();
                var glucoses = vss.Where(vs => HasValue(vs.Glucose)).Take(SlotCount).ToList();

                var values = new Dictionary<string, object>
                {
                    ["ntpr_saup"] = args.Saup,
                    ["ntpr_bscode"] = args.BsCode,
                    ["ntpr_ibymd"] = args.FIbymd,
                    ["ntpr_ibterm"] = IbTerm(args.FIbymd, args.Ymd),
                    ["ntpr_jinchal"] = args.Jinchal,
                    ["ntpr_suname"] = args.Suname,
                    ["ntpr_yuhyung"] = args.Yuhyung,
                    ["ntpr_nai"] = args.Nai,
                    ["ntpr_sex"] = args.Sex,
                };
                // Slots past the rows found are set to "", so a re-save clears values left from an
                // earlier, longer list.
                for (int i = 0; i < SlotCount; i++)
                {
                    var vs = vitals.ElementAtOrDefault(i);
                    var slot = i + 1;
                    // Hulap2 goes to the high column and Hulap1 to the low column.
                    values[$"ntpr_bphigh{slot}"] = vs?.Hulap2 ?? "";
                    values[$"ntpr_bplow{slot}"] = vs?.Hulap1 ?? "";
                    values[$"ntpr_pulse{slot}"] = vs?.Maekbak ?? "";
                    values[$"ntpr_respire{slot}"] = vs?.Hohup ?? "";
                    values[$"ntpr_temperature{slot}"] = vs?.Cheon ?? "";
                    values[$"ntpr_vstime{slot}"] = vs?.Time ?? "";

                    var glucose = glucoses.ElementAtOrDefault(i);
                    values[$"ntpr_glucose{slot}"] = glucose?.Glucose ?? "";
                    values[$"ntpr_glucosetime{slot}"] = glucose?.Time ?? "";
                }

                // The dictionary keys are column names that also serve as parameter names, so each
                // key must be a valid parameter identifier.
                var param = new DynamicParameters(values);
                param.Add("chart", args.Chart);
                param.Add("ymd", args.Ymd);

                // If several rows exist for the chart and day, only the one with the smallest
                // ntpr_auto is updated.
                var auto = connection.ExecuteScalar<long?>(
                    "SELECT ntpr_auto FROM nstpr WHERE ntpr_chart = @chart AND ntpr_ymd = @ymd ORDER BY ntpr_auto LIMIT 1", param);

                if (auto.HasValue)
                {
                    param.Add("auto", auto.Value);
                    connection.Execute(
                        $"UPDATE nstpr SET {string.Join(", ", values.Keys.Select(column => $"{column} = @{column}"))} WHERE ntpr_auto = @auto", param);
                    CsLog.Save("cs2002", "nstpr", SaveLogKind.TYPE_UPDATE, args.UserId, $"AND ntpr_auto = {auto.Value}");
                }
                else
                {
                    connection.Execute(
                        $"INSERT INTO nstpr (ntpr_chart, ntpr_ymd, {string.Join(", ", values.Keys)}) VALUES (@chart, @ymd, {string.Join(", ", values.Keys.Select(column => "@" + column))})", param);
                    // LAST_INSERT_ID is kept per connection, so it must run on this same
                    // connection right after the INSERT.
                    var newAuto = connection.ExecuteScalar<long>("SELECT LAST_INSERT_ID()");
                    CsLog.Save("cs2002", "nstpr", SaveLogKind.TYPE_INSERT, args.UserId, $"AND ntpr_auto = {newAuto}");
                }
            }
        }

        private static bool HasValue(params string[] values)
        {
            return values.Any(value => !string.IsNullOrWhiteSpace(value));
        }

        /// <summary>입원일수 (입원일 = 1일째)</summary>
        private static int? IbTerm(string ibymd, string ymd)
        {
            // The admission day counts as day 1, so the same day gives 1 and two days later gives
            // 3. Unparsable input, or a ymd before ibymd, gives null.
            const string format = "yyyyMMdd";
            if (DateTime.TryParseExact(ibymd, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                && DateTime.TryParseExact(ymd, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var to)
                && to >= from)
            {
                return (to - from).Days + 1;
            }
            return null;
        }
    }
}
