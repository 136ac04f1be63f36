/*
 * Parses a pipe-separated string of six reference bounds in the order male low, male high, female
 * low, female high, child low, child high, so "3|5|2.5|4.5|1|3" sets all six. A null string or any
 * part count other than six leaves every bound at 0. An unparseable part becomes 0.
 */
using System;

namespace ClickSocketDaemon.Services
{
    public class LaValues
    {
        public float MaleLow { get; set; }
        public float MaleHigh { get; set; }
        public float FemaleLow { get; set; }
        public float FemaleHigh { get; set; }
        public float ChildLow { get; set; }
        public float ChildHigh { get; set; }

        public LaValues(string laNormalRange)
        {
            var laVals = laNormalRange?.Split('|');
            if (laVals != null && laVals.Length - 1 == 5)
            {
                float.TryParse(laVals[0], out float val);
                MaleLow = val;

                float.TryParse(laVals[1], out val);
                MaleHigh = val;

                float.TryParse(laVals[2], out val);
                FemaleLow = val;

                float.TryParse(laVals[3], out val);
                FemaleHigh = val;

                float.TryParse(laVals[4], out val);
                ChildLow = val;

                float.TryParse(laVals[5], out val);
                ChildHigh = val;
            }
        }
    }
}
