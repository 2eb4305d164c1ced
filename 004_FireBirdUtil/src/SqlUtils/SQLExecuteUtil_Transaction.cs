/*
 * Mirrors SQLExecuteUtil's statements but runs each on a connection and transaction the caller
 * supplies, so several statements can commit or roll back together. It never opens, commits or
 * closes anything itself; the caller owns both objects, and SqlHelper and the per-operation
 * helpers pass theirs in. Statements are still assembled by SqlUtil and executed through
 * SqlExecuteBaseUtil.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
namespace FireBirdUtil.SqlUtils
{
    public static class SQLExecuteUtil_Transaction
    {
        public static void Insert(FbConnection conn, FbTransaction tr, string tableName, IDictionary<string, object> fieldsValues)
        {
            string sql = SqlUtil.GetInsertSql(tableName, fieldsValues);

            SqlExecuteBaseUtil.ExecuteNonQuery(conn, tr, sql);
        }
        public static void Delete(FbConnection conn, FbTransaction tr, string tableName, string conditions)
        {
            string sql = SqlUtil.GetDeleteSql(tableName, conditions);
            SqlExecuteBaseUtil.ExecuteNonQuery(conn, tr, sql);
        }
        public static void Update(FbConnection conn, FbTransaction tr, string tableName, Dictionary<string, object> newValues, string conditions)
        {
            string sql = SqlUtil.GetUpdateSql(tableName, newValues, conditions);

            SqlExecuteBaseUtil.ExecuteNonQuery(conn, tr, sql);
        }

        /// <summary>
        /// 建表
        /// 如果表存在，则不建表
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tr"></param>
        /// <param name="tableName"></param>
        /// <param name="tableParams"></param>
        public static void CreateTableIfNotExist(FbConnection conn, FbTransaction tr, string tableName, string tableParams)
        {
            // The existence check and the create share the caller's transaction, so a rollback
            // also undoes the create.
            if (IsTableExist(conn, tr, tableName)) return;
            CreateTable(conn, tr, tableName, tableParams);
        }

        /// <summary>
        /// 判断表是否存在
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tr"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool IsTableExist(FbConnection conn, FbTransaction tr, string tableName)
        {
            // Counts catalog tables, not views, whose name equals the upper-cased table name; e.g.
            // "orders" matches ORDERS.
            return SqlExecuteBaseUtil.ExecuteScalar<bool>(conn, tr, SqlUtil.GetJudgeTableExistSql(tableName), (obj) =>
            {
                int result = 0;
                if (obj.Equals(null) || obj.Equals(DBNull.Value))
                {
                    result = -1;
                }
                else
                {
                    result = Convert.ToInt32(obj);
                }
                return result > 0;
            });
        }

        /// <summary>
        /// tableParams is the comma-separated column list without the surrounding parentheses.
        /// </summary>
        public static void CreateTable(FbConnection conn, FbTransaction tr, string tableName, string tableParams)
        {
            string sql = SqlUtil.GetCreateTableSql(tableName, tableParams);
            SqlExecuteBaseUtil.ExecuteNonQuery(conn, tr, sql);
        }
    }
}
