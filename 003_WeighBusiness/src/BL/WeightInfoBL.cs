/*
 * Reads and writes weighing records in the local WeightInfo table and pages through UnFinishBatch
 * rows. Insert and DeleteByID either open their own SqlHelperEx transaction or run on a caller's
 * helper, so several statements can share one transaction. On a failure in the caller's
 * transaction, both roll it back and throw. GetWeightInfos splits records by whether Output_ID is
 * set, and UpdateOutputId moves records from one set to the other. Page counts use ceiling
 * division, and GetUnfinishedBatchPage fetches one page with Firebird's ROWS clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;

namespace WeighBusiness.BL
{
    public static class WeightInfoBL
    {
        /// <summary>
        /// With she2 null, the insert runs in its own transaction and commits. Otherwise it runs in
        /// the caller's transaction and leaves the commit to the caller. A failure in either case
        /// rolls back and throws ApplicationException with the error text, so any value returned is
        /// true.
        /// </summary>
        public static bool Insert(WeightInfo weight,SqlHelperEx she2=null)
        {
            string tableName = "WeightInfo";
            string[] columns = {
           "Goods_Name",
           "Goods_Spec",
           "Goods_ID",
           "Weight",
           "SubWeight",
           "NetWeight",
           "CreateTime",
           "ProductBatch",
           "IsSend",
           "SecondNum",
           "ButcDetailID" };
            // IsSelected fills the IsSend column as 1 or 0. CreateTime is written with
            // DateTime.ToString, so its text follows the current culture.
            string[] cellValue = { weight.Goods_Name,
                                   weight.Goods_Spec,
                                   weight.Goods_ID.ToString(),
                                   weight.Weight.ToString(),
                                   weight.SubWeight.HasValue?weight.SubWeight.ToString():"null",
                                   weight.NetWeight.HasValue?weight.NetWeight.ToString():"null",
                                   weight.CreateTime.ToString(),
                                   weight.ProductBatch,
                                   weight.IsSelected?"1":"0",
                                   weight.SecondNum.HasValue?weight.SecondNum.ToString():"null", 
                                   weight.ButcDetailID.HasValue?weight.ButcDetailID.ToString():"null" };
            var sql = Utils.SqlUtils.InsertUtil.GetInsertSql(tableName, columns, cellValue);
            bool isSuccess;
            string error;
            if (she2 == null)
            {
                using (var db = new SqlHelperEx())
                {
                    db.CreateTransaction();
                    db.ExecuteNonQuery(sql, out isSuccess, out error);
                    if (!isSuccess)
                    {
                        db.Rollback();
                        throw new ApplicationException(error);
                    }
                     
                    db.Commit();
                }
            }
            else
            {
                she2.ExecuteNonQuery(sql, out isSuccess, out error);
                if (!isSuccess)
                {
                    // Rolling back she2 also undoes the caller's earlier statements in that
                    // transaction.
                    she2.Rollback();
                    throw new ApplicationException(error);
                }
                 
            }
            return isSuccess;
        }

        /// <summary>
        /// Runs one statement in its own transaction: commits on success, rolls back on failure,
        /// and returns the flag.
        /// </summary>
        static bool ExcuteSql(string sql)
        {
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

        public static int GetWeightInfoPageCount(int pageSize, bool hasInputId = false)
        {
            // where 1=1 lets the optional and-clause be appended without a conditional WHERE.
            var sql=string.Format("select count(ID) from {0} where 1=1 {1}", "WeightInfo",hasInputId?"and Input_ID is not null":string.Empty);
            var dataTable = SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0)
                return 0;
            int count = (int)dataTable.Rows[0][0];
            // Ceiling division: 25 rows at pageSize 10 gives i=2 and j=5, so 3 pages; 20 rows
            // gives 2 pages. A pageSize of 0 throws DivideByZeroException.
            int i = count / pageSize;
            int j = count % pageSize;
            return j > 0 ? i + 1 : i;
        }
        public static List<WeightInfo> GetWeightInfos(bool hasOutputId = false)
        {
            // hasOutputId false lists rows without Output_ID, and true lists rows with it. The
            // highest ID comes first.
            var sql = string.Format("select SecondNum,Weight,SubWeight,NetWeight,CreateTime,Goods_ID,ID,Goods_Name,Goods_Spec,ButcDetailID from {0} where 1=1 {1} order by ID desc", "WeightInfo", hasOutputId ? "and Output_ID is not null" : "and Output_ID is null");
            var dataTable = SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0)
                return new List<WeightInfo>();
            var returnValue = new List<WeightInfo>();
            int i = dataTable.Rows.Count;
            foreach (DataRow dr in dataTable.Rows)
            {
                var info = new WeightInfo();
                info.SecondNum = dr[0].GetDecimalNum();
                info.Weight = dr[1].GetDecimalNum();
                info.SubWeight = dr[2].GetDecimalNullNum();
                info.NetWeight = dr[3].GetDecimalNullNum();
                // DateTime.Parse reads the string form of the value with the current culture.
                info.CreateTime = DateTime.Parse(dr[4].ToString());
                info.Goods_ID = dr[5].GetLongNum();
                info.ID = dr[6].GetLongNum();
                info.Goods_Name = dr[7].ToStringEmptyIfNull();
                info.Goods_Spec = dr[8].ToStringEmptyIfNull();
                info.ButcDetailID = dr[9].GetLongNullNum();
                 
                // Number counts down from the row count. With IDs ordered descending, 3 rows get
                // 3, 2, 1, and the highest ID carries the highest number.
                info.Number = i--;
                returnValue.Add(info);
            }
            return returnValue;
        }

        public static decimal? GetButcDetailIDWeight(long? butcDetailID, SqlHelperEx she2 = null)
        {
            if (butcDetailID.HasValue)
            {
                var sql = string.Format("select sum(Weight) from {0} where ButcDetailID = {1}", "WeightInfo"
                                        , butcDetailID);
                DataTable dataTable;
                if (she2 == null)
                {
                    using (var db = new SqlHelperEx())
                    {
                        dataTable = db.Query(sql);
                    }
                }
                else
                {
                    // With she2, the query goes through the caller's helper instead of a new one.
                    dataTable = she2.Query(sql);
                }
                // sum() over no matching rows yields NULL, which is returned as null. A missing ID
                // also returns null, without querying.
                if (dataTable.Rows.Count == 0 || dataTable.Rows[0][0] == DBNull.Value)
                    return null;
                // The cast unboxes, so the sum must come back as a decimal.
                return (decimal?)dataTable.Rows[0][0];
            }
            else
            {
                return null;
            }
        }

        public static void UpdateOutputId(long[] ids,long outputId)
        {
            // IDs are joined with commas; for example, {4, 7} gives in (4,7). The success flag is
            // not returned.
            string sql = string.Format("update WeightInfo set Output_ID = {0} where ID in ({1})",outputId,string.Join(",",ids));
            bool isSuccess = true;
            using (var she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sql, out isSuccess);
                if (!isSuccess)
                {
                    she.Rollback();
                }
                else
                {
                    she.Commit();
                }
            }
        }


        public static int GetUnfinishedBatchPageCount(int pageSize)
        {
            var sql = string.Format("select count(ID) from {0} where State=0", "UnFinishBatch");
            var dataTable = SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0)
                return 0;
            int count = (int)dataTable.Rows[0][0];
            // Same ceiling division as GetWeightInfoPageCount, over UnFinishBatch rows with
            // State=0.
            int i = count / pageSize;
            int j = count % pageSize;
            return j > 0 ? i + 1 : i;
        }

        public static List<UnfinishedBatch> GetUnfinishedBatchPage(int pageIndex, int pageSize)
        {
            // ROWS m TO n is 1-based and inclusive: pageIndex 3 with pageSize 10 fetches rows 21
            // to 30. Page 1 gives 1 to pageSize, which the general formula would also give.
            var sql = string.Format("select * from(select ProductBatch,LegType from {0} where State=0) rows {1} to {2}", 
                                    "UnFinishBatch",
                                     pageIndex == 1 ? 1 : (pageIndex - 1) * pageSize + 1, pageIndex * pageSize);
            var dataTable=SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0)
                return new List<UnfinishedBatch>();
            var returnValue = new List<UnfinishedBatch>();
            foreach (DataRow dr in dataTable.Rows) { 
                var batch=new UnfinishedBatch();
                batch.ProductBatch = dr[0].ToStringEmptyIfNull();
                // LegType is matched against the literal 前腿, which is the name of the enum member.
                batch.LegType = dr[1].ToString() == "前腿" ? LegType.前腿 : LegType.后腿;
                returnValue.Add(batch);
            }
            return returnValue;
        }


        public static List<WeightInfo> GetWeightInfoByIds(params long[] weightIds)
        {
            // There is no ORDER BY, so row order is whatever the database returns. Only the fields
            // read below are filled; the rest stay as new WeightInfo() leaves them.
            string sql = string.Format("select LegType,Weight,SubWeight,NetWeight,CreateTime,Goods_ID,ProductBatch,ID from {0} where ID in ({1})", "WeightInfo", string.Join(",", weightIds));
            var dataTable = SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0)
                return new List<WeightInfo>();
            var returnValue = new List<WeightInfo>();
            foreach (DataRow dr in dataTable.Rows)
            {
                var info = new WeightInfo();
                info.Weight = dr[1].GetDecimalNum();
                info.SubWeight = dr[2].GetDecimalNullNum();
                info.NetWeight = dr[3].GetDecimalNullNum();
                info.CreateTime = DateTime.Parse(dr[4].ToString());
                info.Goods_ID = dr[5].GetLongNum();
                info.ProductBatch = dr[6].ToStringEmptyIfNull();
                info.ID = dr[7].GetLongNum();
                returnValue.Add(info);
            }
            return returnValue;
        }

        /// <summary>
        /// With she2, a failure rolls back the caller's transaction and throws, as Insert does.
        /// Success is left for the caller to commit.
        /// </summary>
        public static void DeleteByID(long id, SqlHelperEx she2 = null)
        {
            string sql = SqlUtil.GetDeleteSql("WeightInfo", string.Format("where ID = '{0}'", id));
            bool isSuccess;
            if (she2 == null)
            {
                // Without she2, a failure is rolled back and not reported.
                using (var db = new SqlHelperEx())
                {
                    db.CreateTransaction();
                    db.ExecuteNonQuery(sql, out isSuccess);
                    if (!isSuccess)
                        db.Rollback();
                    else
                        db.Commit();
                }
            }
            else
            {
                string error;
                she2.ExecuteNonQuery(sql, out isSuccess, out error);
                if (!isSuccess)
                {
                    she2.Rollback();
                    throw new ApplicationException(error);
                }
            }
        }
    }
}
