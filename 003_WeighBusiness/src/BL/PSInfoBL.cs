/*
 * Keeps the local PSInfo table in step with rows returned by a server RPC, matched on
 * ProductShift_ID. SyncProductShiftSet compares the server rows with the local ID and RowVersion
 * pairs. It deletes local rows the server no longer has, deletes and re-inserts rows whose
 * RowVersion differs, and inserts rows the server adds. Insert and both Delete overloads build SQL
 * text and run it through ExcuteSql, which opens a new SqlHelperEx and transaction for each
 * statement. Reads go to LocalQueryUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO;

using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;

namespace WeighBusiness.BL
{
    public static class PSInfoBL
    {
        public static List<PSInfo> GetAllLocalPSInfoVersion()
        {
            return LocalQueryUtil.GetAllLocalPSInfoVersion();
        }

        public static bool Insert(PSInfo input)
        {
            string tableName = "PSInfo";
            string[] columns = {
           "ProductShift_ID",
           "Store_ID",
           "TareSet",
           "RowVersion",
            "BillSet",
            "WindowSet",
            "GoodsInStore_ID" 
            };
            // Values line up one-to-one with columns. Absent nullable IDs and empty strings are
            // passed as the text null. RowVersion must have a value, because .Value on an empty
            // nullable throws InvalidOperationException.
            string[] cellValue = {
            input.ProductShift_ID.ToString(),  input.Store_ID.HasValue ? input.Store_ID.ToString() : "null", string.IsNullOrEmpty(input.TareSet)?"null":input.TareSet,
            input.RowVersion.Value.ToString(),
            string.IsNullOrEmpty(input.BillSet)?"null": input.BillSet,
            string.IsNullOrEmpty(input.WindowSet)?"null": input.WindowSet,
            input.GoodsInStore_ID.HasValue ?input.GoodsInStore_ID.ToString(): "null",
              
            };
            var sql = Utils.SqlUtils.InsertUtil.GetInsertSql(tableName, columns, cellValue);
            return ExcuteSql(sql);
        }

        /// <summary>
        /// Runs one statement in its own transaction, committing on success and rolling back on
        /// failure, and returns the flag. Each call commits separately, so a sync that fails
        /// part-way keeps the deletes and inserts already done.
        /// </summary>
        private static bool ExcuteSql(string sql)
        {
            bool isSuccess;
            using (var db = new Utils.SqlUtils.SqlHelperEx())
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

        /// <summary>
        /// Removes the rows for one ProductShift_ID. The success flag from ExcuteSql is dropped.
        /// </summary>
        public static void Delete(long ID)
        {
            string sql = SqlUtil.GetDeleteSql("PSInfo", "where ProductShift_ID=" + ID);
            ExcuteSql(sql); 
        }
        public static void Delete()
        {
            string sql = SqlUtil.GetDeleteSql("PSInfo");
            ExcuteSql(sql); 
        }
        public static List<PSInfo> GetAllLocalPSInfo(long productShift_ID)
        {
            return LocalQueryUtil.GetAllLocalPSInfo(productShift_ID);
        }

        public static void SyncProductShiftSet()
        {
            string rpcPath = "/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetProductShiftInfo";
            //班组信息
            var psinfoSet = RpcFacade.Call<List<RpcObject>>(rpcPath);
            //本地所有班组信息
            var localAllVersion = GetAllLocalPSInfoVersion();

            // 需要先插入到本地的班次信息
            var needInsertPsID = new List<long?>();
            var needUpdatePsID = new List<long?>();

            // Example: the server has ID 1 at RowVersion 2 and ID 3; local has ID 1 at RowVersion
            // 1 and ID 2. ID 1 goes to needUpdatePsID, ID 3 goes to needInsertPsID, and ID 2 is
            // deleted below.
            if (psinfoSet.Count > 0) 
            {
                //psinfo为空
                if (localAllVersion == null || localAllVersion.Count() <= 0)
                {
                    psinfoSet.ForEach(x => needInsertPsID.Add(x.Get<long?>("ProductShift_ID")));
                }
                else 
                {
                    //服务端班组在本地没有
                    foreach (var pSInfo in psinfoSet)
                    {
                        long? productShift_ID = pSInfo.Get<long?>("ProductShift_ID");
                        var localPSInfo = localAllVersion.Where(x => x.ProductShift_ID == productShift_ID);
                        // A matching local row counts as changed only when its RowVersion differs
                        // from the server's. Equal versions add the ID to neither list.
                        if (localPSInfo != null && localPSInfo.Count() > 0 && localPSInfo.FirstOrDefault().RowVersion != pSInfo.Get<int?>("RowVersion"))
                        {
                            needUpdatePsID.Add(productShift_ID);
                        }
                        else if (localPSInfo == null || localPSInfo.Count() <= 0)
                        {
                            needInsertPsID.Add(productShift_ID);
                        }
                    }

                    //本地班组在服务端没有
                    foreach (var oldVersion in localAllVersion)
                    {
                        // Local rows whose ID no server row carries are deleted. Their
                        // ProductShift_ID must be non-null because of .Value.
                        if (!psinfoSet.Any(x => x.Get<long?>("ProductShift_ID") == oldVersion.ProductShift_ID))
                        {
                            Delete(oldVersion.ProductShift_ID.Value);
                        }
                    }
                }
            }
            else 
            {
                Delete();//如果什么信息都没，则删除本地所有信息
            }

            if (needUpdatePsID.Count() > 0)
            {
                // An update is a delete followed by an insert, so the changed row is rebuilt from
                // the server values in the insertion loop below.
                foreach (var item in needUpdatePsID)
                {
                    Delete(item.Value);
                    needInsertPsID.Add(item.Value);
                }
            }


            if (needInsertPsID.Count > 0)
            {
                if (psinfoSet.Count() > 0)
                {
                    var needInsertItems = new List<RpcObject>();
                    //从服务端抓取需要新增的班组通道信息
                    foreach (var psID in needInsertPsID)
                    {
                        // Each ID is matched to the first server row with that ID. A server ID
                        // that appears twice is listed twice, so that first row is inserted twice.
                        needInsertItems.Add(psinfoSet.Where(x => x.Get<long?>("ProductShift_ID") == psID).FirstOrDefault());
                    }
                    foreach (var item in needInsertItems)
                    {
                        // The bool from Insert is ignored. A failed row only shows up as a missing
                        // local row, which the next sync inserts again.
                        Insert(new PSInfo
                        {
                            ProductShift_ID = item.Get<long?>("ProductShift_ID"),
                            TareSet = item.Get<string>("TareSet"),
                            BillSet = item.Get<string>("BillSet"),
                            WindowSet = item.Get<string>("WindowSet"),
                            Store_ID = item.Get<long?>("Store_ID"),//Store_ID
                            RowVersion = item.Get<int?>("RowVersion"),//RowVersion
                            GoodsInStore_ID = item.Get<long?>("GoodsInStore_ID"),//GoodsInStore_ID
                        });
                    }
                }
            }
        }
    }
}
