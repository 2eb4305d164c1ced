/*
 * Static shortcuts over SqlHelper that are all bound to the local database path in TableNames.数据库.
 * Each call creates its own helper, runs one query or statement, and disposes the helper before
 * returning, so callers never manage its lifetime. Query results come back either as a DataTable
 * or through a caller-supplied conversion. Statement results come back as a success flag,
 * optionally with an error message.
 */
using System.Data;
using System;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.Utils.SqlUtils
{
    public class SqlHelperEx:SqlHelper
    {
        /// <summary>
        /// The base helper is always given the configured local database path.
        /// </summary>
        public SqlHelperEx()
            : base(TableNames.数据库) { }

        public static DataTable DoQuery(string querySql)
        {
            DataTable result = null;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                result = sqlHelper.Query(querySql);
            }

            return result;
        }

        public static TResult DoQuery<TResult>(string querySql, Func<object, TResult> DealResult)
        {
            TResult result;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                // DealResult is handed to the base Query, which decides what object it receives.
                result = sqlHelper.Query<TResult>(querySql, DealResult);
            }

            return result;
        }

        public static bool DoExecuteNonQuery(string sql)
        {
            bool result;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.ExecuteNonQuery(sql, out result);
            }

            return result;
        }

        public static bool DoExecuteNonQuery(string sql, out string errorMessage)
        {
            bool result;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                // errorMessage is filled in by the base ExecuteNonQuery.
                sqlHelper.ExecuteNonQuery(sql, out result, out errorMessage);
            }

            return result;
        }
    }
}
