/*
 * Fills one property of an object from the lookup described by the DataReferenceAttribute on that
 * property. It reads the join property the attribute names and converts its value to text. It
 * passes that text and the connection string to the attribute's GetValue, then writes the result
 * back into the marked property. A property without the attribute is left unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Reflection;

namespace Utils.Attributes
{
    public class AttributesUtil
    {
        public static void SetReferenceValue<TClass>(TClass obj, string referenceProperty,string connectionStr)
        {
            Type classType = obj.GetType();
            PropertyInfo info = classType.GetProperty(referenceProperty);
            if (info.IsDefined(typeof(DataReferenceAttribute), false))
            {
                object[] attributes = info.GetCustomAttributes(typeof(DataReferenceAttribute), false);
                DataReferenceAttribute dataReferenceAttribute = (DataReferenceAttribute)attributes[0];
                string thisTableJoinPropertyName = dataReferenceAttribute.ThisTableJoinProperty;
                // The join value is turned into text before the lookup, so GetValue only ever sees
                // strings.
                string thisTableJoinProperty = classType.GetProperty(thisTableJoinPropertyName).GetValue(obj, null).ToString();
                object thisTablePropertyValue = dataReferenceAttribute.GetValue(thisTableJoinProperty, connectionStr);
                classType.GetProperty(referenceProperty).SetValue(obj, thisTablePropertyValue, null);
            }
        }
    }
}
