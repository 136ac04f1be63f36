/*
 * Turns a 13-character resident number into an eight-digit birth date and an M/F gender, using its
 * seventh character for both the century and the gender.
 */
using System;

namespace ClickSocketDaemon.Utils
{
    public class JuminParser
    {
        public static (string, string) GetBirthDateAndGender(string jumin)
        {
            if (jumin.Length != 13)
                throw new ArgumentException("Invalid ID number length.");

            // A 1 or 2 means the 1900s and anything else the 2000s. For example, a number
            // beginning 0503153 yields ("20050315", "M").
            string century = jumin[6] == '1' || jumin[6] == '2' ? "19" : "20";
            string year = century + jumin.Substring(0, 2);
            string month = jumin.Substring(2, 2);
            string day = jumin.Substring(4, 2);
            string gender = (jumin[6] == '1' || jumin[6] == '3') ? "M" : "F";

            return (year + month + day, gender);
        }
    }
}
