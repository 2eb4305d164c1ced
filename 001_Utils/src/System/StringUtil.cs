/*
 * Extension shorthands that only forward to string.Format, string.IsNullOrEmpty and Math.Round;
 * being extensions, value.IsNullOrEmpty() also works when value is null.
 */
namespace System
{
    public static class StringUtil
    {
        /// <summary>
        /// 等同于string.Format(format, args)
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }

    public static class DecimalUtil
    {
        /// <summary>
        /// 四舍五入到decimals位小数
        /// </summary>
        public static decimal RoundWith(this decimal value, int decimals)
        {
            // AwayFromZero moves midpoints outward: 2.345 to 2 places gives 2.35 and -2.345 gives
            // -2.35, where the default banker's rounding would give 2.34.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
    }
}
