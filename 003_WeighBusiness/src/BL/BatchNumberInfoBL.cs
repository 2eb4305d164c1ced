/*
 * Writes and removes rows of the BatchNumInfo table, each as one SQL statement in its own
 * transaction. Insert renders every field as SQL text and builds an INSERT from parallel name and
 * value arrays. Delete builds a WHERE clause from four identifying columns. Both hand the
 * statement to ExcuteSql, which commits when execution succeeds and rolls back otherwise,
 * returning that result.
 */
using System;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO;
using System.Windows;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;
using FirebirdSql.Data.FirebirdClient;
using System.Data.SqlClient;

namespace WeighBusiness.BL
{
    public static class BatchNumberInfoBL
    {
        /// <summary>
        /// 插入
        /// </summary>
        public static bool Insert(BatchNumberInfo info)
        {
            string tableName = "BatchNumInfo";
            // Column names are paired with the values array by position, so both arrays must keep
            // the same order and length.
            string[] fields = new string[] {
               "BatchNumber_ID",
               "Routing_ID",
               "ProductShift_ID",
               "ProductLink",
                "OutGoods_ID",
                "OutGoodsNum"
            };
            // A null ID becomes the bare literal null, so it is stored as SQL NULL rather than as
            // a quoted string.
            string[] values = new string[] {
                info.BatchNumber_ID == null ? "null" : info.BatchNumber_ID.ToString(), 
                info.Routing_ID == null ? "null" : info.Routing_ID.ToString(), 
                info.ProductShift_ID== null ? "null" : info.ProductShift_ID.ToString(),
                info.ProductLink,
                info.OutGoods_ID== null ? "null" : info.OutGoods_ID.ToString(),
                info.OutGoodsNum== null ? "null" : info.OutGoodsNum.ToString()
               };
            string sql = InsertUtil.GetInsertSql(tableName, fields, values);
            return ExcuteSql(sql);

        }

        private static bool ExcuteSql(string sql)
        {
            bool isOk;
            using (SqlHelperEx sqlServerHelper = new SqlHelperEx())
            {
                // The transaction is opened before execution so a failed statement can be rolled
                // back instead of partly applied.
                sqlServerHelper.CreateTransaction();
                sqlServerHelper.ExecuteNonQuery(sql, out isOk);
                if (!isOk) { sqlServerHelper.Rollback(); }
                else
                { sqlServerHelper.Commit(); }
            }

            return isOk;
        }

        public static bool Delete(BatchNumberInfo info)
        {
            // SQL = null never matches, so null IDs become "is null". For example, BatchNumber_ID
            // 5 with a null Routing_ID gives BatchNumber_ID=5 and Routing_ID is null. OutGoods
            // fields are not matched, so every row equal on these four columns is deleted.
            string sql = SqlUtil.GetDeleteSql("BatchNumInfo",
                string.Format("where " +
                              "BatchNumber_ID{0} and Routing_ID{1} and " +
                              "ProductShift_ID{2} and " +
                              "ProductLink='{3}'",
                              info.BatchNumber_ID == null ? " is null" : "=" + info.BatchNumber_ID.ToString(),
                              info.Routing_ID == null ? " is null" : "=" + info.Routing_ID.ToString(),
                              info.ProductShift_ID == null ? " is null" : "=" + info.ProductShift_ID.ToString(),
                              (info.ProductLink ?? string.Empty).Replace("'", "''")
                               ));
            return ExcuteSql(sql);
        }
    }
}
