/*
 * Converts loosely typed values, such as database cells, into numbers, booleans, dates and text,
 * and splits delimited text into typed lists. Each single-value Get method works on the value's
 * ToString text. Null or empty text gives a default, which is zero, false, or null for the
 * nullable forms. Any other text goes to the type's Parse, so text that does not parse throws
 * instead of defaulting. The list methods use TryParse instead and report skipped items through an
 * out flag.
 */
using System;
using System.Collections.Generic;

namespace Utils.Datas
{
    public static class DataTypeUtil
    {
        #region 数据转换
        public static int GetIntNum(this object obj)
        {
            // DBNull.Value's text is empty, so a database null also gives 0. For example, "12"
            // gives 12, but "1.5" throws FormatException rather than being rounded.
            if (obj == null || obj.ToString() == string.Empty)
                return 0;
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// Returns null instead of 0 so that callers can tell an empty value from a real zero.
        /// </summary>
        public static int? GetIntNullNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return int.Parse(obj.ToString());
        }

        public static double GetDoubleNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return 0;
            // double.Parse follows the current culture, so the decimal separator it expects
            // depends on that culture.
            return double.Parse(obj.ToString());
        }

        public static double? GetDoubleNullNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return double.Parse(obj.ToString());
        }

        public static decimal GetDecimalNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return 0;
            return decimal.Parse(obj.ToString());
        }

        public static decimal? GetDecimalNullNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return decimal.Parse(obj.ToString());
        }

        public static long GetLongNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return 0;
            // Text outside the long range throws OverflowException rather than being clamped.
            return long.Parse(obj.ToString());
        }

        public static long? GetLongNullNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return long.Parse(obj.ToString());
        }

        public static DateTime? GetDateTimeNullData(this object obj)
        {
            // string.IsNullOrEmpty has the same effect as the empty-text checks in the other
            // converters.
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
                return null;
            return DateTime.Parse(obj.ToString());
        }

        public static bool GetBoolData(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return false;
            // bool.Parse accepts only "True" or "False", ignoring case, so "1" or "yes" throws.
            return bool.Parse(obj.ToString());
        }

        public static bool? GetBoolNullData(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return bool.Parse(obj.ToString());
        }

        public static short GetShortNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return 0;
            // Values outside the short range throw; for example, "40000" exceeds 32767 and raises
            // OverflowException.
            return short.Parse(obj.ToString());
        }

        public static short? GetShortNullNum(this object obj)
        {
            if (obj == null || obj.ToString() == string.Empty)
                return null;
            return short.Parse(obj.ToString());
        }

        public static string ToStringEmptyIfNull(this object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// With no value this returns the four-letter text "null", not an empty string or a null
        /// reference; otherwise it returns the value's own ToString.
        /// </summary>
        public static string ToStringNullIfNull(decimal? num)
        {
            return num == null ? "null" : num.ToString();
        }
        public static string ToStringNullIfNull(int? num)
        {
            return num == null ? "null" : num.ToString();
        }
        public static string ToStringNullIfNull(DateTime? num)
        {
            // The date is rendered in the current culture's default format.
            return num == null ? "null" : num.ToString();
        }
        #endregion

        #region 数组转化为List<int>、List<double>、List<string>
        public static List<double> GetListDouble(object obj, string separator)
        {
            bool hasFailedItem;
            // Overload for callers that do not need to know whether any item was skipped.
            return GetListDouble(obj, separator, out hasFailedItem);
        }
        public static List<double> GetListDouble(object obj, string separator, out bool hasFailedItem)
        {
            hasFailedItem = false;
            List<double> listRes = new List<double>();
            // Empty pieces are removed before parsing and do not set the flag. For example,
            // "1,,x,2" split on "," gives [1, 2] with hasFailedItem true, because of "x".
            foreach (var item in obj.ToString().Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                double tempItem;
                if (double.TryParse(item, out tempItem))
                    listRes.Add(tempItem);
                else
                    hasFailedItem = true;
            }
            return listRes;
        }
        public static List<int> GetListInt(object obj, string separator)
        {
            bool hasFailedItem;
            return GetListInt(obj, separator, out hasFailedItem);
        }

        public static List<int> GetListInt(object obj, string separator, out bool hasFailedItem)
        {
            hasFailedItem = false;
            List<int> listRes = new List<int>();
            foreach (var item in obj.ToString().Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int tempItem;
                // int.TryParse rejects "2.5", so such an item counts as failed rather than being
                // truncated.
                if (int.TryParse(item, out tempItem))
                    listRes.Add(tempItem);
                else
                    hasFailedItem = true;
            }
            return listRes;
        }


        public static IList<string> GetListString(object obj, string separator)
        {
            // The pieces are not parsed, so nothing fails here. The result is a fixed-size array,
            // so calling Add on it throws NotSupportedException.
            return obj.ToString().Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion
    }
}
