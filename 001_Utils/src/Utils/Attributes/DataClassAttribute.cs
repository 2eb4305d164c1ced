/*
 * Attribute for classes or properties that holds one name. The name is set through the constructor
 * or Name and read through Name or Get. The parameterless constructor leaves it null.
 */
using System;

namespace Utils.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = true)]
    public sealed class DataClassAttribute : Attribute
    {
        private string _Name;
        public DataClassAttribute(string name)
        {
            _Name = name;
        }
        public DataClassAttribute()
        { }
        public string Name
        {
            get { return _Name; }
            set { this._Name = value; }
        }
        public string Get()
        {
            return _Name;
        }
    }
}
