/*
 * Wraps one open connection and, after CreateTransaction, one transaction that later calls share.
 * The constructor opens the connection at once. CreateTransaction must precede Commit or Rollback,
 * and Query and ExecuteNonQuery join the transaction when one exists. Insert, Delete and Update
 * hand off to the per-operation helpers, which use their own connection until a transaction
 * exists. Dispose closes the connection and is also reached from the finalizer.
 */
using FireBirdUtil.SqlUtils;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
namespace FireBirdUtil.SqlHelpers
{
    public class SqlHelper : IDisposable
    {
        public SqlHelper(string database)
        {
            if (string.IsNullOrEmpty(database)) throw new ArgumentException("构造函数参数不允许为空");

            _Database = database;
            CreateConnection();
        }

        /// <summary>
        /// Falls back to Dispose when the object is collected without being disposed.
        /// </summary>
        ~SqlHelper()
        {
            Dispose();
        }

        private string _Database;
        private FbConnection _Connection;
        private FbTransaction _Transaction;

        #region 基本

        private FbConnection CreateConnection()
        {
            _Connection = new FbConnection(SQLExecuteUtil.GetConnectionString(_Database));
            _Connection.Open();
            return _Connection;
        }

        /// <summary>
        /// Only one transaction is kept; calling again replaces the stored transaction with a new
        /// one on the same connection.
        /// </summary>
        public FbTransaction CreateTransaction()
        {
            _Transaction = _Connection.BeginTransaction();
            return _Transaction;
        }

        /// <summary>
        /// Requires CreateTransaction first, since _Transaction is otherwise null.
        /// </summary>
        public void Commit()
        {
            _Transaction.Commit();
        }

        public void Rollback()
        {
            _Transaction.Rollback();
        }

        #endregion

        #region 增删改查

        public void Insert(string tableName, IDictionary<string, object> fieldsValues)
        {
            // Without CreateTransaction the helper runs the statement on its own connection.
            InsertHelper helper = _Transaction == null ? new InsertHelper(_Database) : new InsertHelper(_Database, _Connection, _Transaction);
            helper.Insert(tableName, fieldsValues);
        }

        public void Delete(string tableName, string conditions)
        {
            var helper = _Transaction == null ? new DeleteHelper(_Database) : new DeleteHelper(_Database, _Connection, _Transaction);
            helper.Delete(tableName, conditions);
        }

        public void Update(string tableName, Dictionary<string, object> newValues, string conditions)
        {
            var helper = _Transaction == null ? new UpdateHelper(_Database) : new UpdateHelper(_Database, _Connection, _Transaction);
            helper.Update(tableName, newValues, conditions);
        }

        /// <summary>
        /// The callback converts the first column of the first row, which arrives as object and may
        /// be DBNull.
        /// </summary>
        public TResult Query<TResult>(string sql, Func<object, TResult> DealResult)
        {
            return SqlExecuteBaseUtil.ExecuteScalar<TResult>(_Connection, _Transaction, sql, DealResult);
        }

        /// <summary>
        /// Adding zero reads the generator's current value without advancing it, e.g. 42 after the
        /// 42nd auto-numbered insert.
        /// </summary>
        public long GetCurrentID(string tableName)
        {
            return Query<long>("SELECT GEN_ID(" + SqlUtil.GetGeneratorName(tableName) + ", 0) FROM RDB$DATABASE;", (id) =>
            {
                // The unboxing cast requires the scalar to come back as a long.
                return (long)id;
            });
        }
        public DataTable Query(string sql)
        {
            return SqlExecuteBaseUtil.ExecuteReader(_Connection, _Transaction, sql);
        }

        public void ExecuteNonQuery(string sql)
        {
            SqlExecuteBaseUtil.ExecuteNonQuery(_Connection, _Transaction, sql);
        }
        public void ExecuteNonQuery(string sql, out bool success)
        {
            string error;
            ExecuteNonQuery(sql, out success, out error);
        }
        /// <summary>
        /// Catches the exception instead of throwing, reporting failure through success and the
        /// full exception text.
        /// </summary>
        public void ExecuteNonQuery(string sql, out bool success, out string errorMessage)
        {
            success = false;
            errorMessage = string.Empty;
            try
            {
                ExecuteNonQuery(sql);
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                errorMessage = ex.ToString();
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            // Closing only an open connection lets Dispose run more than once.
            if (_Connection != null && _Connection.State == ConnectionState.Open)
            {
                _Connection.Close();
            }
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
