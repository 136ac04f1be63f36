/*
 * Checks and stores piinformation rows in cs2002. jumin is never bound as a parameter. Both
 * methods pass it through modCommon.Encryptsql and splice the returned SQL text into the
 * statement, so pi_jumin is written and compared in whatever form that call produces.
 */
using ClickSocketDaemon.Repositories;
using cspModCommon;
using cspModels.Cs2002;
using System.Dynamic;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Repositories
{
    /// <summary>
    /// Groups an Etc5 value under Set and five key strings (Yoyangkiho, Ymd, Jumin, Saup, Jinchal)
    /// under Where.
    /// </summary>
    public class UpdateAcceptYnArgs
    {
        public UpdateSet Set { get; set; }

        public UpdateWhere Where { get; set; }

        public class UpdateSet
        {
            public string Etc5 { get; set; }

        }

        public class UpdateWhere
        {
            public string Yoyangkiho { get; set; }

            public string Ymd { get; set; }

            public string Jumin { get; set; }

            public string Saup { get; set; }

            public string Jinchal { get; set; }
        }

    }

    public class PiInformationRepository : ClickSocketDaemon.Repositories.RepositoryBase<cspModels.Cs2002.PiInformation>, ClickSocketDaemon.Repositories.IPiInformationRepository
    {
        public PiInformationRepository() : base("cs2002", "piinformation")
        {
        }

        /// <summary>
        /// Returns true when a row has the given yoyangkiho, the Encryptsql form of jumin, and
        /// pi_chk1 = 'T'. A row with any other pi_chk1 is ignored even when both keys match.
        /// </summary>
        public bool Exists(string yoyangkiho, string jumin)
        {
            string sql = $@"
SELECT 1 FROM {Table}
WHERE pi_yoyangkiho = @yoyangkiho
AND pi_jumin = {modCommon.Encryptsql(jumin)}
AND pi_chk1 = 'T'
LIMIT 1";
            return QueryFirst<bool>(sql, new { yoyangkiho });
        }

        /// <summary>
        /// REPLACE INTO acts as an upsert in MySQL: a row that clashes on a primary or unique key
        /// is deleted and the new one inserted. Columns not listed here therefore fall back to
        /// defaults, and pi_indate is reset to the current 14-digit server timestamp. The Execute
        /// result is dropped, and the same pi instance is returned with its Jumin as passed in.
        /// </summary>
        public PiInformation Save(PiInformation pi)
        {
            string sql = $@"
REPLACE INTO {Table}
(
  pi_saup, pi_yoyangkiho, pi_jumin, pi_ymd, pi_suname, pi_relationship,
  pi_username, pi_indate, pi_sign, pi_hospital, pi_etc1, pi_etc2,
  pi_etc3, pi_etc4, pi_etc5, pi_chk1, pi_chk2, pi_form, pi_xml, pi_enctype,
  pi_guardsign, pi_etc6, pi_etc7, pi_etc8, pi_etc9, pi_etc10
)
VALUES
(
  @Saup, @Yoyangkiho, {modCommon.Encryptsql(pi.Jumin)}, @Ymd, @Suname, @Relationship,
  @Username, DATE_FORMAT(now(), '%Y%m%d%H%i%s'), @Sign, @Hospital, @Etc1, @Etc2,
  @Etc3, @Etc4, @Etc5, @Chk1, @Chk2, @Form, @Xml, @Enctype, 
  @Guardsign, @Etc6, @Etc7, @Etc8, @Etc9, @Etc10
)";
            this.Execute(sql, pi);

            return pi;
        }

    }

}
