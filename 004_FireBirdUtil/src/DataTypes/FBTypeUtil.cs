/*
 * Turns an FBType value into the Firebird type name used in a column definition, which
 * FieldInfo.GetSQL places right after the column name.
 */
using System;

namespace FireBirdUtil.DataTypes
{
    public static class FBTypeUtil
    {
        public static string ToTypeString(this FBType fbType)
        {
            switch (fbType)
            {
                case FBType.Blob: return "Blob";
                // Booleans are stored as text of up to five characters, enough to hold "False",
                // the longest text Convert.ToString gives for a bool.
                case FBType.Boolean: return "Varchar(5)";
                case FBType.Char: return "Char";
                case FBType.Date: return "Date";
                case FBType.Decimal: return "Decimal";
                case FBType.Double: return "Double PRECISION";
                case FBType.Float: return "Float";
                case FBType.Integer: return "Integer";
                case FBType.Numeric: return "Numeric";
                case FBType.SmallInt: return "SmallInt";
                case FBType.Time: return "Time";
                case FBType.Timestamp: return "Timestamp";
                case FBType.Varchar: return "Varchar";
                case FBType.BigInt: return "BigInt";
                // Combined flags such as Integer | SmallInt, and any undefined number, fall
                // through to this exception.
                default: throw new ApplicationException("未处理的类型");
            }
        }
    }
}
