/*
 * Runs single statements against an embedded Firebird database file. Each call opens a new
 * connection from GetConnectionString and closes it when done, so no statement spans two calls.
 * Insert, Delete and Update build their SQL through SqlUtil, and the table helpers check the
 * system catalog before creating.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.IO;
namespace FireBirdUtil.SqlUtils
{
    public static class SQLExecuteUtil
    {
        public static void Insert(string database, string tableName, IDictionary<string, object> fieldsValues)
        {
            string sql = SqlUtil.GetInsertSql(tableName, fieldsValues);

            using (FbConnection conn = new FbConnection(GetConnectionString(database)))
            {
                conn.Open();
                SqlExecuteBaseUtil.ExecuteNonQuery(conn, null, sql);
            }
        }
        public static void Delete(string database, string tableName, string conditions)
        {
            string sql = SqlUtil.GetDeleteSql(tableName, conditions);
            using (FbConnection conn = new FbConnection(GetConnectionString(database)))
            {
                conn.Open();
                SqlExecuteBaseUtil.ExecuteNonQuery(conn, null, sql);
            }
        }
        public static void Update(string database, string tableName, Dictionary<string, object> newValues, string conditions)
        {
            string sql = SqlUtil.GetUpdateSql(tableName, newValues, conditions);
            using (FbConnection conn = new FbConnection(GetConnectionString(database)))
            {
                conn.Open();
                SqlExecuteBaseUtil.ExecuteNonQuery(conn, null, sql);
            }
        }

        /// <summary>
        /// Checks only that the file exists on disk, since the embedded server addresses the
        /// database as a local file.
        /// </summary>
        public static bool IsDatabaseExist(string database)
        {
            return File.Exists(database);
        }

        /// <summary>
        /// 建表
        /// 如果表存在，则不建表
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tableName"></param>
        /// <param name="tableParams"></param>
        public static void CreateTableIfNotExist(string database, string tableName, string tableParams)
        {
            if (IsTableExist(database, tableName)) return;
            CreateTable(database, tableName, tableParams);
        }

        /// <summary>
        /// 判断表是否存在
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool IsTableExist(string database, string tableName)
        {
            bool isTableExist = false;
            using (FbConnection conn = new FbConnection(GetConnectionString(database)))
            {
                conn.Open();
                // The catalog count becomes a bool: more than zero means a table, not a view, with
                // the upper-cased name exists.
                isTableExist = SqlExecuteBaseUtil.ExecuteScalar<bool>(conn, null, SqlUtil.GetJudgeTableExistSql(tableName), (obj) =>
                {
                    int result = 0;
                    // A DBNull scalar is given -1, which the comparison below treats as absent; a
                    // count such as 1 gives true.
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
            return isTableExist;
        }

        public static void CreateTable(string database, string tableName, string tableParams)
        {
            // The finally block closes the connection even when the create statement fails.
            FbConnection conn = new FbConnection(GetConnectionString(database));
            conn.Open();
            string sql = SqlUtil.GetCreateTableSql(tableName, tableParams);
            try
            {
                SqlExecuteBaseUtil.ExecuteNonQuery(conn, null, sql);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 如果文件不存在，则创建数据库
        /// </summary>
        /// <param name="database"></param>
        public static void CreateDataBaseIfNotExist(string database)
        {
            // Creates the database file with the same embedded settings that every later
            // connection uses.
            if (!File.Exists(database))
                FbConnection.CreateDatabase(GetConnectionString(database));
        }

        /// <summary>
        /// Every connection uses the embedded server with a fixed system user and the UTF8 charset,
        /// so one string serves creation and all queries.
        /// </summary>
        public static string GetConnectionString(string database)
        {
            return new FbConnectionStringBuilder
            {
                Database = database,
                UserID = "SYSDBA",
                Password = "masterkey",
                Charset = "UTF8",
                ServerType = FbServerType.Embedded
            }.ToString();
        }

    }
}
