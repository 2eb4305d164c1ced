/*
 * Holds one attribute-style setting: a key, a display name and a value, which XmlConfig fills from
 * an element's Name, DisplayName and WebRoot attributes.
 */
namespace Utils.Files
{
    public struct TrinaryValue
    {
        string key;
        string displayName;
        string value;

        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
