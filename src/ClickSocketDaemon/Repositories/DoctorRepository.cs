/*
 * Lists the doctor rows that are in effect today, ordered by doctor_code.
 */
using cspModels.Cs2002;
using Dapper;
using System.Collections.Generic;
using MySql.Data.Types;

namespace ClickSocketDaemon.Repositories
{
    public class DoctorRepository : RepositoryBase<Doctor>, IDoctorRepository
    {
        public DoctorRepository() : base("cs2002", "doctor")
        {
        }

        public IEnumerable<Doctor> FindAll()
        {
            // today is MySQL text, not a C# value, so the server clock sets the date. It gives an
            // eight-digit year-month-day string, and <= and >= on such strings follow calendar
            // order. A blank doctor_jungji also passes.
            string today = "DATE_FORMAT(now(), '%Y%m%d')";
            string sql = $@"
SELECT * FROM doctor
WHERE doctor_ymd <= {today}
AND (doctor_jungji = '' OR doctor_jungji >= {today})
ORDER BY doctor_code ";

            return Query(sql);
        }
    }
}
