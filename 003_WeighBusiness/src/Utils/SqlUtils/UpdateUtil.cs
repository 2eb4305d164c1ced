/*
 * Builds UPDATE statements that set string-quoted values on the rows that match one key value. The
 * fields come either from alternating name/value arguments or from a dictionary, and the statement
 * can also be run directly. Values and the key value have their single quotes doubled, while table
 * and column names are inserted as given.
 */
using System;
using System.Collections.Generic;

namespace WeighBusiness.Utils.SqlUtils
{
    public class UpdateUtil
    {
        public static bool Update(string table, string keyColumn, string keyColumnValue, params string[] fieldAndValuePairs)
        {
            string updateString = GetUpdateString(table, keyColumn, keyColumnValue, fieldAndValuePairs);
            // An empty string means no fields were given, so nothing is run and the call reports
            // success.
            if (string.IsNullOrEmpty(updateString))
                return true;

            return SqlHelperEx.DoExecuteNonQuery(updateString);
        }

        public static string GetUpdateString(string table, string keyColumn, string keyColumnValue, params string[] fieldAndValuePairs)
        {
            string sql = string.Empty;
            if (fieldAndValuePairs == null || fieldAndValuePairs.Length == 0)
                return sql;

            // An odd count would leave a field without a value, so it is rejected.
            if (fieldAndValuePairs.Length % 2 == 1)
                throw new ArgumentException("fieldAndValuePairs参数必须为偶数个：分别对应字段及其值");

            string head = "update " + table + " set ";
            string sepcition = string.Format(" where " + keyColumn + " = '{0}'\r\n\t\t\t\t\t\t", EscapeLiteral(keyColumnValue));
            for (int i = 0; i < fieldAndValuePairs.Length; i++)
            {
                string field = fieldAndValuePairs[i];
                // The index advances twice on each pass, so it reads a name and then its value.
                i++;
                string fieldValue = fieldAndValuePairs[i];
                sql += field + "='" + EscapeLiteral(fieldValue) + "',";
            }

            // Drops the trailing comma left by the last pair. For example, T_C, ID, 5 with pairs
            // No,A,W,2 gives update T_C set No='A',W='2' where ID = '5', followed by CR LF and
            // tabs.
            sql = sql.Substring(0, sql.Length - 1);

            sql = head + sql + sepcition;
            return sql;
        }

        public static string GetUpdateString(string table, string keyColumn,string keyColumnValue,Dictionary<string, string> fieldAndValuePairs)
        {
            string sql = string.Empty;
            if (fieldAndValuePairs == null || fieldAndValuePairs.Count == 0)
                return sql;

            string head = "update " + table + " set ";
            // Unlike the params overload, this where clause has no trailing whitespace, and the
            // fields follow the dictionary's enumeration order.
            string sepcition = string.Format(" where " + keyColumn + " = '{0}'", EscapeLiteral(keyColumnValue));
            foreach (var item in fieldAndValuePairs)
            {
                sql += item.Key + "='" + EscapeLiteral(item.Value) + "',";
            }

            sql = sql.Substring(0, sql.Length - 1);

            sql = head + sql + sepcition;
            return sql;
        }

        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
