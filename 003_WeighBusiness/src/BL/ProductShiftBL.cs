/*
 * Fills the local ProductShift table with rows keyed by WpfUser_ID and ProductShift_ID.
 * SyncProductShift empties the table through DeleteAll. It then inserts a row through
 * GetInsetShift and Insert for every row a server RPC returns. Insert and ExcuteSql run each
 * statement in its own SqlHelperEx transaction, committing on success and rolling back on failure.
 * Update and UpdateByProductShift_ID load the current row by WpfUser_ID and write only the columns
 * GetNeedUpdateItems reports. Reads go to LocalQueryUtil.
 */
using System.Collections.Generic;
using System.Linq;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO;
using System.Collections;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;
using Utils.Datas;

using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;

namespace WeighBusiness.BL
{
    public static class ProductShiftBL
    {
        /// <summary>
        /// Wraps the values in a ProductShift and inserts it into ProductShift, discarding the
        /// result.
        /// </summary>
        public static void GetInsetShift(long WpfUser_ID, long shiftId, string productShift_Name)
        {
            Insert(new ProductShift
            {
                ProductShift_ID = shiftId,           
                ProductShift_Name = productShift_Name,
                WpfUser_ID = WpfUser_ID
            });

        }
      
        public static bool Insert(ProductShift shift)
        {
            string tableName = "ProductShift";
            string[] columns = {
                "WpfUser_ID",
                "ProductShift_ID",
                "ProductShift_Name" };
            // Order matches columns. ProductShift_Name is passed as is, with no substitution of
            // the text null.
            string[] cellValue = { shift.WpfUser_ID.ToString(),
                                   shift.ProductShift_ID.ToString(),
                                   shift.ProductShift_Name };
            var sql = Utils.SqlUtils.InsertUtil.GetInsertSql(tableName, columns, cellValue);
            return ExcuteSql(sql); 
        }

        /// <summary>
        /// Used by Insert. Each statement gets one transaction, and the caller gets false after a
        /// rollback.
        /// </summary>
        static bool ExcuteSql(string sql)
        {
            bool isSuccess;
            using (var db =new SqlHelperEx())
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

        public static bool Update(ProductShift shift)
        {
            // The current row is found by WpfUser_ID, the same key the WHERE of the UPDATE uses.
            var oldshift = Load(shift.WpfUser_ID);
            var updateItems = GetNeedUpdateItems(shift,oldshift);
            // Nothing to change counts as success and skips opening a connection.
            if (updateItems.Count == 0)
                return true;
            var updateSql = Utils.SqlUtils.UpdateUtil.GetUpdateString(
                                 "ProductShift",
                                 "WpfUser_ID",
                                 shift.WpfUser_ID.ToString(),
                                 updateItems.ToArray());
            bool isSuccess = true;
            using (var db = new SqlHelperEx())
            {
                db.CreateTransaction();
                db.ExecuteNonQuery(updateSql, out isSuccess);
                if (!isSuccess)
                {
                    db.Rollback();
                    // Returning inside using still disposes the helper after the rollback.
                    return false;
                }

                db.Commit();
            }
            return isSuccess;
        }
        /// <summary>
        /// Builds the same statement as Update, with the WHERE on WpfUser_ID.
        /// </summary>
        public static bool UpdateByProductShift_ID(ProductShift shift)
        {
            var oldshift = Load(shift.WpfUser_ID);
            var updateItems = GetNeedUpdateItems(shift, oldshift);
            if (updateItems.Count == 0)
                return true;
            var updateSql = Utils.SqlUtils.UpdateUtil.GetUpdateString(
                                 "ProductShift",
                                 "WpfUser_ID",
                                 shift.WpfUser_ID.ToString(),
                                 updateItems.ToArray());
            bool isSuccess = true;
            using (var db = new SqlHelperEx())
            {
                db.CreateTransaction();
                db.ExecuteNonQuery(updateSql, out isSuccess);
                if (!isSuccess)
                {
                    db.Rollback();
                    return false;
                }

                db.Commit();
            }
            return isSuccess;
        }
        /// <summary>
        /// Returns one row for the user. LoadProductShifts returns the full list for the same ID.
        /// </summary>
        public static ProductShift Load(long userID)
        {
            return LocalQueryUtil.GetLocalProductShift(userID);
             
        }

        static IList<string> GetNeedUpdateItems(ProductShift shift, ProductShift oldshift)
        {
            IList<string> returnValue = new List<string>();
             
            return returnValue;
        }
        /// <summary>
        /// Clears ProductShift. A failure is rolled back and not reported.
        /// </summary>
        public static void DeleteAll()
        {
            var sql=FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("ProductShift");
            using (var db=new SqlHelperEx())
            {
                db.CreateTransaction();
                bool isSuccess;
                db.ExecuteNonQuery(sql,out isSuccess);
                if (!isSuccess)
                    db.Rollback();
                else
                    db.Commit();
            }
        }

        public static List<ProductShift> LoadProductShifts(long userID)
        {
            return LocalQueryUtil.GetLocalProductShifts(userID);
        }  


        /// <summary>
        /// 从服务端获取并插入到本地数据库
        /// </summary>
        public static void SyncProductShift()
        {
            // The local table is cleared before the server is called. If the call throws,
            // ProductShift stays empty until the next successful sync.
            DeleteAll();
            string rpcpath = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetCurrtUserProductShift";
            
            var result = RpcFacade.Call<List<RpcObject>>(rpcpath);
                // Every returned row is inserted in turn. Each insert commits on its own and its
                // result is discarded, so a failed insert leaves a partial table.
                foreach (var r in result)
                {
                    long pr_id = r.Get<long>("ProductShift_ID");
                    string prname = r.Get<string>("ProductShift_Name");
                    long us_id = r.Get<long>("WpfUser_ID");
                    // GetInsetShift takes the user ID first, then the shift ID, then the name.
                    GetInsetShift(us_id, pr_id, prname);
                }
             

        }       

    }
}
