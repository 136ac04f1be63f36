/*
 * Reads and writes rows of the cs2002 jd table through the RepositoryBase helpers, and Dapper
 * binds parameters by name from the argument objects. Exists and GetWaitingPatientsCount both skip
 * rows whose jd_check is '2', '4', '5' or '6'. Save inserts one full row built from a Jd instance.
 */
using cspModels.Cs2002;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories
{
    public class JdRepository : RepositoryBase<Jd>, IJdRepository
    {

        public JdRepository() : base("cs2002", "jd")
        {
        }

        public bool Exists(ExistsArgs args)
        {
            string sql = $@"
SELECT 1 FROM {Table}
WHERE jd_saup = @Saup
AND jd_ymd = @Ymd
AND jd_yuhyung = @Yuhyung
AND jd_jinchal = @Jinchal
AND jd_chart = @Chart
AND jd_check NOT IN ('2', '4', '5', '6')
LIMIT 1";

            return QueryFirst<bool>(sql, args);
        }

        /// <summary>
        /// Counts today's rows for one jinchal value and also requires jd_boryu = '0'; today is
        /// computed in MySQL as an eight-digit year-month-day string. All matching rows share one
        /// jd_ymd, so GROUP BY yields a single row holding the count. With no matches it yields no
        /// row at all rather than zero.
        /// </summary>
        public int GetWaitingPatientsCount(string jinchal)
        {
            string sql = $@"
SELECT COUNT(1) FROM {Table}
WHERE jd_ymd = DATE_FORMAT(now(), '%Y%m%d')
AND jd_jinchal = @jinchal
AND jd_check NOT IN ('2', '4', '5', '6')
AND jd_boryu = '0'
GROUP BY jd_ymd ";

            return QueryFirst<int>(sql, new { jinchal });
        }

        /// <summary>
        /// Each @ name is bound from the Jd property of the same name, so renaming a property
        /// breaks the insert. jd_auto is supplied from Auto instead of being left to the database.
        /// Returns Execute's result.
        /// </summary>
        public long Save(Jd jd)
        {
            string sql = $@"
INSERT INTO {Table} (
  jd_auto, jd_ymd, jd_time, jd_chart, jd_jinchal, jd_saup, jd_check, jd_suname, jd_jumin, jd_sex,
  jd_nai, jd_boryu, jd_yuhyung, jd_chymd, jd_gubun, jd_sayu, jd_username, jd_er, jd_chojae, jd_gongsang,
  jd_yewe, jd_etc1, jd_etc2, jd_etc3, jd_med, jd_inj, jd_lab, jd_pt, jd_xray, jd_indate, jd_update,
  jd_dcdate, jd_upuser, jd_dcuser, jd_qualify, jd_revisit, jd_etc4, jd_etc5, jd_etc6, jd_etc7, jd_etc8,
  jd_etc9, jd_etc10, jd_etc11, jd_etc12, jd_etc13, jd_etc14, jd_etc15, jd_consultation, jd_status,
  jd_fromjinchal, jd_request, jd_consult, jd_etc16, jd_etc17, jd_etc18, jd_etc19, jd_etc20, jd_ddnonftf,
  jd_ddpay, jd_ddjincomplete, jd_chojae1, jd_etc21, jd_etc22, jd_etc23, jd_etc24, jd_etc25
)
VALUES (
  @Auto, @Ymd, @Time, @Chart, @Jinchal, @Saup, @Check, @Suname, @Jumin, @Sex,
  @Nai, @Boryu, @Yuhyung, @ChYmd, @Gubun, @Sayu, @Username, @Er, @Chojae, @Gongsang,
  @Yewe, @Etc1, @Etc2, @Etc3, @Med, @Inj, @Lab, @Pt, @Xray, @Indate, @Update,
  @Dcdate, @Upuser, @Dcuser, @Qualify, @Revisit, @Etc4, @Etc5, @Etc6, @Etc7, @Etc8,
  @Etc9, @Etc10, @Etc11, @Etc12, @Etc13, @Etc14, @Etc15, @Consultation, @Status,
  @Fromjinchal, @Request, @Consult, @Etc16, @Etc17, @Etc18, @Etc19, @Etc20, @Ddnonftf,
  @Ddpay, @Ddjincomplete, @Chojae1, @Etc21, @Etc22, @Etc23, @Etc24, @Etc25
);
";

            return Execute(sql, jd);
        }
    }


    /// <summary>
    /// Carries the five key values for JdRepository.Exists; the property names matter because they
    /// are bound as SQL parameters.
    /// </summary>
    public class ExistsArgs
    {
        public string Saup
        {
            get; set;
        }

        public string Ymd
        { get; set; }

        public string Chart
        {
            get; set;
        }

        public string Yuhyung
        {
            get; set;
        }

        public string Jinchal
        {
            get; set;
        }
    }
}
