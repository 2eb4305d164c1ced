/*
 * Adds a ForEach extension that runs an action on each item of any sequence, in enumeration order.
 */
namespace System.Collections.Generic
{
    public static class EnumerableUtil
    {
        /// <summary>
        /// 对集合中的每一项执行action
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
