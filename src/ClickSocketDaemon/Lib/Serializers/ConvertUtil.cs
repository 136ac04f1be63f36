/*
 * Extension methods that turn stored string codes into bools and ints, and turn bools and enums
 * back into such codes. Two bool encodings exist: plain and reversed treat "1" as true, while the
 * Yn form treats "2" as true. Each bool-to-string method round-trips with its matching
 * string-to-bool method.
 */
namespace ClickSocketDaemon.Lib.Serializers
{
    public static class ConvertUtil
    {
        public static bool ToBool(this string value)
        {
            return value == "1";
        }

        public static bool ToYnBool(this string value)
        {
            return value == "2";
        }

        public static bool ToYnRevBool(this string value)
        {
            return value == "1";
        }

        /// <summary>
        /// Blank or whitespace input gives null, but non-numeric text gives 0 because TryParse
        /// leaves ret at zero; "12" gives 12.
        /// </summary>
        public static int? ToNullInt(this string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            int.TryParse(value, out var ret);
            return ret;
        }

        public static int ToInt(this string value)
        {
            int.TryParse(value, out var ret);
            return ret;
        }

        public static int? ZeroToNull(this int value)
        {
            return value == 0 ? (int?)null : value;
        }

        public static string ToStringValue(this bool value)
        {
            return value ? "1" : "0";
        }

        public static string ToYnString(this bool value)
        {
            return value ? "2" : "1";
        }

        public static string ToYnRevString(this bool value)
        {
            return value ? "1" : "2";
        }

        /// <summary>
        /// Writes the enum's numeric value, not its name: a member with value 3 becomes "3".
        /// </summary>
        public static string ToStringValue(this System.Enum value)
        {
            return System.Convert.ToInt32(value).ToString();
        }

        public static string ZeroToEmpty(this string value)
        {
            return value == "0" ? "" : value;
        }
    }
}
