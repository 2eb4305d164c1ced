/*
 * Attribute that records, read-only, the element type of a collection property, as given to its
 * constructor.
 */
using System;

namespace Utils.Attributes
{
    /// <summary>
    /// 标记某一个属性，是一个类的集合属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DetailInfoAttribute : Attribute
    {
        /// <summary>
        /// Set once by the constructor and never changed, because DetailType has no setter.
        /// </summary>
        private Type _DetailType;
        /// <summary>
        /// 指定集合中元素的类型
        /// </summary>
        public DetailInfoAttribute(Type detailType)
        {
            _DetailType = detailType;
        }
        /// <summary>
        /// 集合中元素的类型
        /// </summary>
        public Type DetailType
        {
            get { return _DetailType; }
        }

    }
}
