/*
 * Looks up a modCommon.WKSREC entry by saup number and returns its Yoyangno or SangHo.
 */
using cspModCommon;

namespace ClickSocketDaemon.Utils
{
    public class TextConvertUtil
    {

        private static int GetSaupIndex(string saup)
        {
            // A non-numeric, empty or zero saup falls back to index 1, so "" gives 1 and "3" gives
            // 3. Other numbers are used as given.
            int.TryParse(saup, out int saupInt);
            if (saupInt == 0)
                saupInt = 1;
            return saupInt;
        }

        public static string SaupToYoyangkiho(string saup)
        {
            return modCommon.WKSREC[GetSaupIndex(saup)].Yoyangno;
        }

        public static string SaupToSangho(string saup)
        {
            return modCommon.WKSREC[GetSaupIndex(saup)].SangHo;
        }
    }
}
