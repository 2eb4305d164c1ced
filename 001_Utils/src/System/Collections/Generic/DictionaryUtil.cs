/*
 * Extension methods that compare and merge generic dictionaries by key, and that turn
 * object-valued dictionaries into string-valued ones. FindSameKey and SubKey walk a in its
 * enumeration order and return the keys of a that are or are not in b. Combine changes a in place.
 * The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class DictionaryUtil
    {
        /// <summary>
        /// 将字典b中，a不包含的数据，插入到a中
        /// </summary>
        public static void Combine<T1,T2>(this IDictionary<T1, T2> a, IDictionary<T1, T2> b)
        {
            if (a == null)
                a = new Dictionary<T1, T2>();
            // When b is null or has no entries, a is returned to the caller unchanged.
            if (b == null || b.Count==0)
                return;
            foreach (var item in b)
            {
                // Keys already in a keep their own values, and b's values for them are ignored.
                // For example, a {1:x} combined with b {1:y, 2:z} becomes {1:x, 2:z}.
                if(!a.Keys.Contains(item.Key))
                    a.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// 查找字典A和字典B中相同的key集合
        /// </summary>
        public static List<T1> FindSameKey<T1, T2>(this IDictionary<T1, T2> a, IDictionary<T1, T2> b)
        {
            List<T1> listKey = new List<T1>();
            foreach (var item in a)
            {
                if (b.Keys.Contains(item.Key))
                    listKey.Add(item.Key);
            }
            return listKey;
        }

        /// <summary>
        /// 获取字典a中不在字典b中的Key
        /// </summary>
        public static List<T1> SubKey<T1, T2>(this IDictionary<T1, T2> a, IDictionary<T1, T2> b)
        {
            List<T1> listKey = new List<T1>();
            foreach (var item in a)
            {
                if (!b.Keys.Contains(item.Key))
                    listKey.Add(item.Key);
            }
            return listKey;
        }

        /// <summary>
        /// 将字典中的Value为obj的值，转化为string
        /// </summary>
        public static Dictionary<T1, string> ChangeValueToString<T1>(this IDictionary<T1, object> dic)
        {
            Dictionary<T1, string> dicRes = new Dictionary<T1, string>();
            foreach (var item in dic)
            {
                // A null value becomes an empty string, and every other value becomes its ToString
                // text.
                dicRes.Add(item.Key, item.Value == null ? string.Empty : item.Value.ToString());
            }
            return dicRes;
        }
    }
}
