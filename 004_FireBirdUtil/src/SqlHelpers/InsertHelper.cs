/*
 * Inserts one row, choosing between a standalone connection and a caller's transaction depending
 * on which constructor was used.
 */
using FireBirdUtil.SqlUtils;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
namespace FireBirdUtil.SqlHelpers
{
    public class InsertHelper
    {
        public InsertHelper(string database)
        {
            if (string.IsNullOrEmpty(database)) throw new ArgumentException("构造函数参数不允许为空");

            _Database = database;
        }
        /// <summary>
        /// SqlHelper uses this once it has a transaction; a null connection or transaction throws
        /// instead of falling back.
        /// </summary>
        public InsertHelper(string database, FbConnection connection, FbTransaction transaction)
            : this(database)
        {
            if (connection == null || transaction == null) throw new ArgumentException("构造函数的参数不允许为空");

            _Connection = connection;
            _Transaction = transaction;
        }

        private string _Database;
        private FbConnection _Connection;
        private FbTransaction _Transaction;

        public void Insert(string tableName, IDictionary<string, object> fieldsValues)
        {
            // Without a shared transaction the insert runs on a connection opened and closed for
            // this call alone.
            if (_Connection == null || _Transaction == null)
                SQLExecuteUtil.Insert(_Database, tableName, fieldsValues);
            else
                SQLExecuteUtil_Transaction.Insert(_Connection, _Transaction, tableName, fieldsValues);
        }
    }
}
