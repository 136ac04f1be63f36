/*
 * Sets msg2_etc5 on the nmessage2 rows matching the given Yoyangkiho, Ymd, Jumin, Saup and
 * Jinchal.
 */
using cspModels.Cs2002;
using cspModCommon;
using Dapper;

namespace ClickSocketDaemon.Repositories
{
    public class Nmessage2Repository : RepositoryBase<Nmessage2>, INmessage2Repository
    {
        public Nmessage2Repository() : base("cs2002", "nmessage2")
        { }

        public void UpdateAcceptYn(UpdateAcceptYnArgs args)
        {
            // Jumin is compared in the form returned by modCommon.Encryptsql, which goes into the
            // SQL text itself, so it is absent from the bound parameters below.
            var encJumin = modCommon.Encryptsql(args.Where.Jumin);
            var sql = $@"
UPDATE {this.Table} SET
  msg2_etc5 = @Etc5
WHERE msg2_yoyangkiho = @Yoyangkiho
AND msg2_ymd = @Ymd
AND msg2_jumin = {encJumin}
AND msg2_saup = @Saup
AND msg2_jinchal = @Jinchal
";

            this.Execute(sql, new { args.Set.Etc5, args.Where.Yoyangkiho, args.Where.Ymd, args.Where.Saup, args.Where.Jinchal });
        }
    }
}
