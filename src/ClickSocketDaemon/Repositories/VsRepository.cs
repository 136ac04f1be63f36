/*
 * Reads and writes rows of the cs2002 vs table. Rows are never removed: Delete marks vs_dc = '1'
 * and records who and when, and both read methods skip marked rows. Save inserts a row and returns
 * its new auto id. Update writes only the non-null fields of a Vs, keyed on Auto, and refreshes
 * vs_update on every call. Timestamps written by the database use DATE_FORMAT with '%Y%m%d%H%i%s',
 * a 14-digit year-to-second string.
 */
using cspModels.Cs2002;
using System.Collections.Generic;
using System.Text;

namespace ClickSocketDaemon.Repositories
{
    public class VsRepository : RepositoryBase<Vs>, IVsRepository
    {

        public VsRepository() : base("cs2002", "vs") { }

        /// <summary>
        /// Returns one page of rows for args.Chart whose vs_ymd falls in the inclusive Symd..Eymd
        /// range, compared as strings, newest date and time first. LIMIT uses PageStartIndex as the
        /// offset and Count as the row count, so PageStartIndex 20 with Count 10 gives rows 21 to
        /// 30 of the ordered list. Only the listed columns are selected, so other Vs properties
        /// keep their defaults.
        /// </summary>
        public IEnumerable<Vs> GetVss(ArgsBase args)
        {
            string sql = $@"
SELECT 
  vs_auto, vs_ymd, vs_time, vs_nurse, 
  vs_hulap2, vs_hulap1, vs_maekbak, vs_hohup, vs_cheon, vs_glucose,
  vs_intake, vs_weight, vs_height, vs_urine, vs_stools, vs_fluids, vs_blood,
  vs_aspiration, vs_drainage, vs_vomitus, vs_etc4 
FROM {Table}
WHERE vs_chart = @Chart
AND vs_ymd >= @Symd
AND vs_ymd <= @Eymd
AND vs_dc <> '1'
ORDER BY vs_ymd DESC, vs_time DESC 
LIMIT @PageStartIndex, @Count";

            return Query(sql, args);
        }

        /// <summary>
        /// Soft delete: sets vs_dc to '1', stamps the current time, and stores userId as vs_dcuser,
        /// after which GetVss and GetByDay leave the row out. An unknown vsAuto changes no row.
        /// </summary>
        public void Delete(int vsAuto, string userId)
        {
            string sql = $@"
UPDATE vs SET 
  vs_dc = '1',
  vs_dcdate = DATE_FORMAT(now(), '%Y%m%d%H%i%s'),
  vs_dcuser = @dcUser
WHERE vs_auto = @vsAuto";
            this.Execute(sql, new { vsAuto, dcUser = userId });
        }

        /// <summary>
        /// Returns every unmarked row for one chart on one exact vs_ymd, latest vs_time first. When
        /// two rows have the same time, the higher vs_auto comes first.
        /// </summary>
        public IEnumerable<Vs> GetByDay(string chart, string ymd)
        {
            string sql = $@"
SELECT * FROM {Table}
WHERE vs_chart = @chart
AND vs_ymd = @ymd
AND vs_dc <> '1' 
ORDER BY vs_time DESC, vs_auto DESC
";

            return Query(sql, new { chart, ymd });
        }

        /// <summary>
        /// The INSERT and SELECT LAST_INSERT_ID() go as one batch, and QueryFirst reads the id from
        /// the SELECT. LAST_INSERT_ID is per connection, and sending both in one command keeps them
        /// on the same connection. vs_indate comes from the server clock, not from the Vs object.
        /// </summary>
        public long Save(Vs vs)
        {
            string sql = $@"
        INSERT INTO vs (
            vs_saup, vs_chart, vs_ibymd, vs_ymd, vs_time, vs_teymd, vs_yuhyung, vs_bscode, vs_jinchal,
            vs_suname, vs_jumin, vs_nurse, vs_weymd, vs_hulap1, vs_hulap2, vs_maekbak, vs_cheon, vs_hohup, 
            vs_weight, vs_height, vs_bmi, vs_intake, vs_urine, vs_stools, vs_fluids, vs_blood, vs_aspiration, 
            vs_drainage, vs_vomitus, vs_username, vs_glucose, vs_spo2, vs_etc1, vs_etc2, vs_etc3, vs_etc4, 
            vs_etc5, vs_dc, vs_indate, vs_update, vs_dcdate, vs_upuser, vs_dcuser, vs_insign, vs_upsign, 
            vs_dcsign, vs_incert, vs_upcert, vs_dccert, vs_etc6, vs_etc7, vs_etc8, vs_etc9, vs_etc10, vs_shift
        ) VALUES (
            @Saup, @Chart, @Ibymd, @Ymd, @Time, @Teymd, @Yuhyung, @Bscode, @Jinchal,
            @Suname, @Jumin, @Nurse, @Weymd, @Hulap1, @Hulap2, @Maekbak, @Cheon, @Hohup,
            @Weight, @Height, @Bmi, @Intake, @Urine, @Stools, @Fluids, @Blood, @Aspiration, 
            @Drainage, @Vomitus, @Username, @Glucose, @Spo2, @Etc1, @Etc2, @Etc3, @Etc4, 
            @Etc5, @Dc, DATE_FORMAT(now(), '%Y%m%d%H%i%s'), @Update, @Dcdate, @Upuser, @Dcuser, @Insign, @Upsign, 
            @Dcsign, @Incert, @Upcert, @Dccert, @Etc6, @Etc7, @Etc8, @Etc9, @Etc10, @Shift
        );
        SELECT LAST_INSERT_ID()";

            return this.QueryFirst<long>(sql, vs);
        }

        /// <summary>
        /// Builds the SET list one line per field and adds a field only when its Vs property is not
        /// null. Callers can therefore send a partial object and leave the other columns alone, but
        /// no column can be set to NULL through this method.
        /// </summary>
        public long Update(Vs vs)
        {
            var sb = new StringBuilder();
            sb.AppendLine("UPDATE vs SET");

            if (vs.Time != null)
            {
                sb.AppendLine("vs_time = @Time,");
            }

            if (vs.Nurse != null)
            {
                sb.AppendLine("vs_nurse = @Nurse,");
            }

            if (vs.Hulap1 != null)
            {
                sb.AppendLine("vs_hulap1 = @Hulap1,");
            }

            if (vs.Hulap2 != null)
            {
                sb.AppendLine("vs_hulap2 = @Hulap2,");
            }

            if (vs.Maekbak != null)
            {
                sb.AppendLine("vs_maekbak = @Maekbak,");
            }

            if (vs.Cheon != null)
            {
                sb.AppendLine("vs_cheon = @Cheon,");
            }

            if (vs.Hohup != null)
            {
                sb.AppendLine("vs_hohup = @Hohup,");
            }

            if (vs.Weight != null)
            {
                sb.AppendLine("vs_weight = @Weight,");
            }

            if (vs.Height != null)
            {
                sb.AppendLine("vs_height = @Height,");
            }

            if (vs.Bmi != null)
            {
                sb.AppendLine("vs_bmi = @Bmi,");
            }

            if (vs.Intake != null)
            {
                sb.AppendLine("vs_intake = @Intake,");
            }

            if (vs.Urine != null)
            {
                sb.AppendLine("vs_urine = @Urine,");
            }

            if (vs.Stools != null)
            {
                sb.AppendLine("vs_stools = @Stools,");
            }

            if (vs.Fluids != null)
            {
                sb.AppendLine("vs_fluids = @Fluids,");
            }

            if (vs.Blood != null)
            {
                sb.AppendLine("vs_blood = @Blood,");
            }

            if (vs.Aspiration != null)
            {
                sb.AppendLine("vs_aspiration = @Aspiration,");
            }

            if (vs.Drainage != null)
            {
                sb.AppendLine("vs_drainage = @Drainage,");
            }

            if (vs.Vomitus != null)
            {
                sb.AppendLine("vs_vomitus = @Vomitus,");
            }

            if (vs.Username != null)
            {
                sb.AppendLine("vs_username = @Username,");
            }

            if (vs.Glucose != null)
            {
                sb.AppendLine("vs_glucose = @Glucose,");
            }

            if (vs.Spo2 != null)
            {
                sb.AppendLine("vs_spo2 = @Spo2,");
            }

            if (vs.Etc1 != null)
            {
                sb.AppendLine("vs_etc1 = @Etc1,");
            }

            if (vs.Etc2 != null)
            {
                sb.AppendLine("vs_etc2 = @Etc2,");
            }

            if (vs.Etc3 != null)
            {
                sb.AppendLine("vs_etc3 = @Etc3,");
            }

            if (vs.Etc4 != null)
            {
                sb.AppendLine("vs_etc4 = @Etc4,");
            }

            if (vs.Etc5 != null)
            {
                sb.AppendLine("vs_etc5 = @Etc5,");
            }

            if (vs.Dc != null)
            {
                sb.AppendLine("vs_dc = @Dc,");
            }

            // vs_update is added on every call, so a Vs whose optional fields are all null still
            // gives a valid SET list and still marks the row as updated.
            sb.AppendLine("vs_update = DATE_FORMAT(now(), '%Y%m%d%H%i%s'),");

            if (vs.Upuser != null)
            {
                sb.AppendLine("vs_upuser = @Upuser,");
            }

            if (vs.Etc6 != null)
            {
                sb.AppendLine("vs_etc6 = @Etc6,");
            }

            if (vs.Etc7 != null)
            {
                sb.AppendLine("vs_etc7 = @Etc7,");
            }

            if (vs.Etc8 != null)
            {
                sb.AppendLine("vs_etc8 = @Etc8,");
            }

            if (vs.Etc9 != null)
            {
                sb.AppendLine("vs_etc9 = @Etc9,");
            }

            if (vs.Etc10 != null)
            {
                sb.AppendLine("vs_etc10 = @Etc10,");
            }

            if (vs.Shift != null)
            {
                sb.AppendLine("vs_shift = @Shift,");
            }

            if (sb.Length > 0)
            {
                // Removes the last line's comma and line break. AppendLine adds
                // Environment.NewLine, which is two characters on Windows, so 'vs_shift = @Shift,'
                // plus the newline loses three characters and becomes 'vs_shift = @Shift'.
                sb.Length -= 1 + System.Environment.NewLine.Length;
            }

            // Only Auto selects the row, so vs.Auto must be set; an Auto that matches nothing
            // changes no row.
            sb.AppendLine(" WHERE vs_auto = @Auto;");

            return Execute(sb.ToString(), vs);
        }
    }
}
