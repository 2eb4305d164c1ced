/*
 * Stores and reads unfinished batches in the local UnFinishBatch table as ProductBatch text plus a
 * LegType. Insert writes the enum name, which GetUnfinishedBatchs maps back, and Delete removes
 * rows by batch text. Each write runs in its own SqlHelperEx transaction, committed on success and
 * rolled back on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using System.Data;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.BL
{
    public static class UnfinishedBatchBL
    {
        /// <summary>
        /// 插入未完结批次
        /// </summary>
        static bool Insert(UnfinishedBatch batch)
        {
            string tableName = "UnFinishBatch";
            string[] columns = { 
                 "ProductBatch",
                 "LegType"    
             };
            // LegType.ToString() stores the enum member name.
            string[] cellValue = { batch.ProductBatch,
                                   batch.LegType.ToString() };
            var sql = InsertUtil.GetInsertSql(tableName, columns, cellValue);
            bool isSuccess;
            using (var db = new SqlHelperEx())
            {
                db.CreateTransaction();
                db.ExecuteNonQuery(sql, out isSuccess);
                if (!isSuccess)
                    db.Rollback();
                else
                    db.Commit();
            }
            return isSuccess;
        }

        public static void Delete(string batch)
        {
            // Single quotes in the batch are doubled so the value stays one SQL string literal;
            // for example, A'1 becomes 'A''1'. A null batch matches the empty string.
            string sql = SqlUtil.GetDeleteSql("UnFinishBatch", "where ProductBatch='" + (batch ?? string.Empty).Replace("'", "''") + "'");
            using (var db = new SqlHelperEx())
            {
                db.CreateTransaction();
                bool isSuccess;
                db.ExecuteNonQuery(sql, out isSuccess);
                if (!isSuccess)
                    db.Rollback();
                else
                    db.Commit();
            }
        }

        public static List<UnfinishedBatch> GetUnfinishedBatchs()
        {
            var sql=string.Format("select ProductBatch,LegType from {0}", "UnFinishBatch");
            var dataTable = SqlHelperEx.DoQuery(sql);
            // No rows gives null rather than an empty list, so callers must check for null.
            if (dataTable.Rows.Count == 0)
                return null;
            var returnValue = new List<UnfinishedBatch>();
            foreach (DataRow dr in dataTable.Rows)
            {
                var batch = new UnfinishedBatch();
                // The cast throws InvalidCastException if ProductBatch is NULL.
                batch.ProductBatch = (string)dr[0];
                // Only the text that Insert stores for LegType.前腿 maps back to it. Any other value,
                // NULL included, maps to LegType.后腿.
                batch.LegType = dr[1].ToString() == LegType.前腿.ToString() ? LegType.前腿 : LegType.后腿;
                returnValue.Add(batch);
            }
            return returnValue;
        }
    }
}
