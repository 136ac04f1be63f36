/*
 * Flattens one JoinedIbwon into the web-app Patient DTO in a single static call. It supplies the
 * id and IbYmd, Wj the chart, name, sex and birthday, and Bsh the Jinchal plus the code that clsIt
 * turns into WardName. Ich supplies the Yuhyung that TextConverter turns into text.
 */
using cspModCommon;
using ClickSocketDaemon.Lib.Converters;
using ClickSocketDaemon.Models;
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Services
{
    internal class ConvertUtil
    {
        internal static Patient IbwonToPatient(JoinedIbwon ibwon)
        {
            var it = ibwon.It;
            var ich = ibwon.Ich;
            var wj = ibwon.Wj;
            var bsh = ibwon.Bsh;
            return new Patient
            {
                Id = it.Auto.ToString(),
                ChartNo = wj.Chart,
                SuName = wj.Suname,
                Sex = wj.Sex,
                Birthday = wj.Birthday,
                Jinchal = bsh.Jinchal,
                IbYmd = it.Ibymd,
                WardName = clsIt.GetBsCodeStr_DongSil(bsh.Bscode),
                YuhyungName = TextConverter.YuhyungToText(ich.Yuhyung),
            };
        }
    }
}
