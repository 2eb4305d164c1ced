/*
 * Builds delete and drop-table SQL text, and drops a table from the local database only when both
 * the database and the table exist. Key values are quoted as string literals with their single
 * quotes doubled.
 */
namespace WeighBusiness.Utils.SqlUtils
{
    public class DeleteUtil
    {
        public static string GetDeleteString(string table, string keyColumn, params string[] keyColumnValues)
        {
            string sql = string.Empty;
            // With no key values it returns an empty string rather than a statement that would
            // delete every row.
            if (keyColumnValues == null || keyColumnValues.Length == 0)
                return sql;

            string delSql = string.Format("delete from {0} where {1}=", table, keyColumn);
            // Each value becomes its own equality test. For example, table T_W, column ID and
            // values 1 and 2 give: delete from T_W where ID='1' or ID = '2'.
            sql = delSql + "'" + string.Join("' or " + keyColumn + " = '", System.Array.ConvertAll(keyColumnValues, EscapeLiteral)) + "'";

            return sql;
        }

        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static string GetDeleteTableSql(string table)
        {
            return "drop table " + table;
        }
        public static bool DeleteTableIfExist(string table)
        {
            string errorMessage;
            return DeleteTableIfExist(table, out errorMessage);
        }

        public static bool DeleteTableIfExist(string table, out string errorMessage)
        {
            errorMessage = string.Empty;
            // A missing database counts as success, because there is nothing to drop.
            if (!SqlUtilBase.IsDatabaseExist())
                return true;
            if (SqlUtilBase.IsTableExist(table))
            {
                var sql = GetDeleteTableSql(table);
                return SqlHelperEx.DoExecuteNonQuery(sql, out errorMessage);
            }
            return true;
            
        }
    }
}
