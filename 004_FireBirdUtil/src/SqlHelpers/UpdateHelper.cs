/*
 * Updates rows of a table, either on a fresh connection or inside a caller's transaction,
 * depending on which constructor was used.
 */
using FireBirdUtil.SqlUtils;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
namespace FireBirdUtil.SqlHelpers
{
    public class UpdateHelper
    {
        public UpdateHelper(string database)
        {
            if (string.IsNullOrEmpty(database)) throw new ArgumentException("构造函数参数不允许为空");

            _Database = database;
        }

        /// <summary>
        /// Both must be non-null; the caller owns the connection and transaction and decides when
        /// to commit or roll back.
        /// </summary>
        public UpdateHelper(string database, FbConnection connection, FbTransaction transaction)
            : this(database)
        {
            if (connection == null || transaction == null) throw new ArgumentException("构造函数的参数不允许为空");
            _Connection = connection;
            _Transaction = transaction;
        }

        private string _Database;
        private FbConnection _Connection;
        private FbTransaction _Transaction;

        public void Update(string tableName, Dictionary<string, object> newValues, string conditions)
        {
            // newValues become the set list and conditions is appended raw, so it must start with
            // its own where keyword.
            if (_Connection == null || _Transaction == null)
                SQLExecuteUtil.Update(_Database, tableName, newValues, conditions);
            else
                SQLExecuteUtil_Transaction.Update(_Connection, _Transaction, tableName, newValues, conditions);
        }
    }

}
