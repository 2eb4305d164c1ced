/*
 * Formats decimals as fixed-point text and then trims trailing zeros from the fraction.
 * GetStandardPoint does the rounding and padding, and GetPointAtMost removes the zeros it padded
 * in. The decimal point is dropped too when the whole fraction is zero.
 */
using System;
using System.Linq;

namespace Utils.Datas
{
    /// <summary>
    /// 将数字数据转化为string
    /// </summary>
    public class NumToStringUtil
    {
        /// <summary>
        /// 十进制数字转化为不包含前后0的字符串数字
        /// </summary>
        /// <param name="num">数字</param>
        /// <param name="places">保留小数的位数，默认值为2位</param>
        /// <returns></returns>
        public static string GetPointAtMost(decimal num, int places = 2)
        {
            string result = GetStandardPoint(num,places);
            if (!result.EndsWith("0"))
                return result;
            // Counts the trailing zeros, checking from the right for at most places digits. For
            // example, "1.50" stops at '5' with one zero, while "1.00" reaches two.
            int zeroNum = 1;
            for (int i = 1;i<places;i++)
            {
                if (result.ElementAt(result.Length - zeroNum - 1) != '0')
                    break;
                zeroNum++;
            }

            // When every fractional digit is zero, the point goes as well, so "1.00" becomes "1".
            // Otherwise only the zeros are cut, so "1.50" becomes "1.5".
            if (zeroNum == places)
                return result.Substring(0, result.Length - zeroNum - 1);
            else
                return result.Substring(0, result.Length - zeroNum);
        }

        /// <summary>
        /// 返回标准小数
        /// </summary>
        /// <param name="num">数字</param>
        /// <param name="places">保留小数的位数，默认值为2位</param>
        /// <returns></returns>
        public static string GetStandardPoint(decimal num, int places = 2)
        {
            // Places below 1 fall back to 2, so a format of "F0" or a negative precision is never
            // built.
            if (places < 1) places = 2;
            return num.ToString("F" + places);
        }
    }
}
