/*
 * Builds one single-row INSERT statement in which every value is quoted as a string literal with
 * its single quotes doubled, and a newline is appended at the end.
 */
using System;

namespace WeighBusiness.Utils.SqlUtils
{
    public class InsertUtil
    {
        public static string GetInsertSql(string tableName, string[] columnsNames, string[] values)
        {
            if (columnsNames == null || columnsNames.Length == 0 || values == null || values.Length == 0)
                return string.Empty;
            if(columnsNames.Length!=values.Length)
                throw new ArgumentException("列的个数与对应的值的个数不等");

            // For example, table T_C, columns ID and No, and values 1 and A'B give insert into
            // T_C(ID,No) values('1','A''B') followed by a newline.
            return "insert into " + tableName + "(" + string.Join(",", columnsNames) + ") values('" + string.Join("','", Array.ConvertAll(values, EscapeLiteral)) + "')" + Environment.NewLine;
        }

        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
