/*
 * Converts coded strings into Korean display text: type codes through a shared code lookup,
 * inpatient or outpatient and consultation kinds through fixed mappings, and dates through a
 * format mask.
 */
using cspModCommon;

namespace ClickSocketDaemon.Lib.Converters
{
    public static class TextConverter
    {
        public static string YuhyungToText(this string yuhyung)
        {
            return modCommon.CodeMyungSeek("유형", yuhyung);
        }
        public static string WeibguToText(this string weibgu)
        {
            // Any value other than "1", null included, reads as outpatient.
            return weibgu == "1" ? "입원" : "외래";
        }

        public static string ConsultGubunToText(string gubun)
        {
            switch (gubun)
            {
                case "1": return "타 유형 협진";
                case "2": return "정신과 협진";
                case "4": return "양.한방 협진";
                // Unlisted codes such as "3", or null, fall back to general consultation.
                default: return "일반 협진";
            }
        }

        public static string FormatDateShortText(this string ymd)
        {
            return modCommon.sFormat(ymd, "0000-00-00");

        }
    }
}
