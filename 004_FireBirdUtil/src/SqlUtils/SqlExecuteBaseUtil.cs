/*
 * Executes command text on a given connection, enlisting it in the transaction when one is passed,
 * and returns nothing, a converted scalar, or a loaded DataTable. Every path first rewrites quoted
 * 'null' literals into bare null, which is how string-built inserts can store SQL NULL.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
namespace FireBirdUtil.SqlUtils
{
    public class SqlExecuteBaseUtil
    {
        public static void ExecuteNonQuery(FbConnection connection, FbTransaction transaction, string commandText)
        {
            using (FbCommand command = connection.CreateCommand())
            {
                if (transaction != null) command.Transaction = transaction;
                command.CommandText = GetReplaceNullSql(commandText);
                command.ExecuteNonQuery();
            }
        }
        public static TResult ExecuteScalar<TResult>(FbConnection connection, FbTransaction transaction, string commandText, Func<object, TResult> DealResult)
        {
            if (DealResult == null) throw new ArgumentException("DealResult参数不允许为null");

            TResult result;
            using (FbCommand command = connection.CreateCommand())
            {
                if (transaction != null) command.Transaction = transaction;
                command.CommandText = GetReplaceNullSql(commandText);
                object obj = command.ExecuteScalar();
                // The scalar is converted inside the using block, before the command is disposed.
                result = DealResult.Invoke(obj);
            }
            return result;
        }

        public static DataTable ExecuteReader(FbConnection connection, FbTransaction transaction, string commandText)
        {
            DataTable dt;
            using (FbCommand command = connection.CreateCommand())
            {
                if (transaction != null) command.Transaction = transaction;
                command.CommandText = GetReplaceNullSql(commandText);
                FbDataReader reader = command.ExecuteReader();
                // DataTable.Load reads every row from the reader into the table.
                dt = CreateDataTable(reader);
            }
            return dt;
        }
        /// <summary>
        /// Replaces each quoted 'null' in any letter case with bare null; e.g. values ('5', 'NULL')
        /// becomes values ('5', null). Replace swaps all occurrences with the found casing at once,
        /// and the recursion handles the other casings.
        /// </summary>
        private static string GetReplaceNullSql(string sql)
        {
            string lowerSql = sql.ToLower();
            int index = lowerSql.IndexOf("'null'");
            if (index < 0) return sql;

            string replace = sql.Substring(index, 6);
            sql = sql.Replace(replace, "null");

            sql = GetReplaceNullSql(sql);

            return sql;
        }
        private static DataTable CreateDataTable(FbDataReader reader)
        {
            if (reader.IsClosed) throw new ApplicationException("查询命令已结束");
            DataTable schemaTable = new DataTable();
            schemaTable.Load(reader);
            return schemaTable;
        }
    }
}
