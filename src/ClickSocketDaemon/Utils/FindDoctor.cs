/*
 * Wraps one DoctorData.Find built for DoctorFindType.준용 and returns the myung or name of its
 * doctor model for a jinchal and date. Dispose releases that finder.
 */
using cspModCommon;
using System;

namespace ClickSocketDaemon.Utils
{
    public class FindDoctor : IDisposable
    {
        private DoctorData.Find _find = new(DoctorFindType.준용);

        public void Dispose()
        {
            _find.Dispose();
        }

        /// <summary>
        /// Each call runs the lookup again; reading both fields costs two lookups.
        /// </summary>
        public string GetMyung(string jinchal, string ymd)
        {
            return _find.GetDoctorModel(jinchal, ymd).myung;
        }

        public string GetName(string jinchal, string ymd)
        {
            return _find.GetDoctorModel(jinchal, ymd).name;
        }
    }
}
