/*
 * Deletes rows from a table, either on a fresh connection or, when built with a connection and
 * transaction, inside that transaction; SqlHelper picks the constructor.
 */
using FireBirdUtil.SqlUtils;
using FirebirdSql.Data.FirebirdClient;
using System;
namespace FireBirdUtil.SqlHelpers
{
    public class DeleteHelper
    {
        public DeleteHelper(string database)
        {
            if (string.IsNullOrEmpty(database)) throw new ArgumentException("构造函数参数不允许为空");

            _Database = database;
        }
        /// <summary>
        /// Both must be non-null; the caller keeps them and decides when to commit or roll back.
        /// </summary>
        public DeleteHelper(string database, FbConnection connection, FbTransaction transaction)
            : this(database)
        {
            if (connection == null || transaction == null) throw new ArgumentException("构造函数的参数不允许为空");

            _Connection = connection;
            _Transaction = transaction;
        }

        private string _Database;
        private FbConnection _Connection;
        private FbTransaction _Transaction;

        public void Delete(string tableName, string conditions)
        {
            // The conditions text is appended raw after the table name, so it must include its own
            // where keyword.
            if (_Connection == null || _Transaction == null)
                SQLExecuteUtil.Delete(_Database, tableName, conditions);
            else
                SQLExecuteUtil_Transaction.Delete(_Connection, _Transaction, tableName, conditions);
        }
    }
}
