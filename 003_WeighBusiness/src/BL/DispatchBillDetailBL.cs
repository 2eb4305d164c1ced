/*
 * Mirrors the platform's dispatch bill details into the local DispatchDetail table.
 * SyncDispatchBillDetail reads the domain and accounting unit IDs from app settings and asks the
 * platform for each detail's ID and row version. It compares them with the pairs loaded by
 * GetDispatchBillRowVersion. Details that are missing locally or carry a different version are
 * fetched in one batch and inserted, and local details the platform no longer lists are deleted.
 * Each insert and delete runs in its own transaction, so a failure partway leaves earlier steps
 * committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.BO;
using System.Data;
using System.Configuration;

namespace WeighBusiness.BL
{
    public static class DispatchBillDetailBL
    {
        public static bool Insert(DispatchBillDetail detail)
        {
            string tableName = "DispatchDetail";

            string sql = InsertUtil.GetInsertSql(tableName,
                new string[]{
                    "ProductShift_ID",
                    "Detail_ID",
                     "BatchNumber_ID",
                    "RowVersion"
                },
               new string[]{
                    detail.ProductShift_ID == null?"null":detail.ProductShift_ID.ToString(),
                   detail.Detail_ID.ToString(),
                    detail.BatchNumber_ID == null?"null":detail.BatchNumber_ID.ToString(), 
                  detail.RowVersion.ToString()
                });

            return ExcuteSql(sql);
        }

        private static bool ExcuteSql(string sql)
        {
            bool result = false;

            using (SqlHelperEx db = new SqlHelperEx())
            {
                db.CreateTransaction();
                // The out flag decides commit or rollback, and that flag is what Insert returns.
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }

            return result;
        }

       
        /// <summary>
        /// 获取本地派车明细版本信息
        /// </summary>
        /// <returns></returns>
        public static List<DispatchBillDetail> GetDispatchBillRowVersion()
        {
            // Only the ID and version columns are read, which is enough for the sync comparison;
            // other fields of each DispatchBillDetail stay at their defaults.
            DataTable data = SqlHelperEx.DoQuery(string.Format("select Detail_ID,RowVersion from {0}", "DispatchDetail"));

            if (data.Rows.Count == 0)
                return new List<DispatchBillDetail>();
            else
            {
                List<DispatchBillDetail> list = new List<DispatchBillDetail>();

                DispatchBillDetail dispatch;
                foreach (DataRow item in data.Rows)
                {
                    dispatch = new DispatchBillDetail();
                    // Detail_ID is read as a 64-bit id. A null column throws FormatException.
                    dispatch.Detail_ID = long.Parse(item[0].ToString());
                    // A RowVersion value that is not an integer makes int.Parse throw, which ends
                    // the load.
                    dispatch.RowVersion = int.Parse(item[1].ToString());
                    list.Add(dispatch);
                }
                return list;
            }
        }


        /// <summary>
        /// 删除本地派车明细
        /// </summary>
        /// <returns></returns>
        public static void Delete(long ID)
        {
            // Detail_ID is the platform's detail ID, so this removes the row
            // SyncDispatchBillDetail matched; the outcome is not returned.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("DispatchDetail", "where Detail_ID=" + ID);

            using (SqlHelperEx db = new SqlHelperEx())
            {
                db.CreateTransaction();
                bool result;
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }
        }

        /// <summary>
        /// 删除本地派车明细全部数据
        /// </summary>
        /// <returns></returns>
        public static void Delete()
        {
            // Called without a condition, this clears every dispatch detail row.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("DispatchDetail");

            using (SqlHelperEx db = new SqlHelperEx())
            {
                db.CreateTransaction();
                bool result;
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }
        }

        /// <summary>
        /// 同步【派车明细】
        /// </summary>
        public static void SyncDispatchBillDetail()
        {
            string rpcName = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetDispatchBillDetailRowVersion";

            string domainID = ConfigurationManager.AppSettings["Food_Domain_ID"];
            string accountingUnitID = ConfigurationManager.AppSettings["Food_AccountingUnit_ID"];

            // If either setting is absent or empty, the whole sync is skipped and local data is
            // left untouched.
            if (domainID != null && !string.IsNullOrEmpty(domainID.ToString()) && accountingUnitID != null && !string.IsNullOrEmpty(accountingUnitID.ToString()))
            {
                // Both settings must parse as longs, or long.Parse throws FormatException before
                // any RPC is made. The reply lists Detail_ID and RowVersion for each detail.
                var rpcFields = Forks.JsonRpc.Client.RpcFacade.Call<List<Forks.JsonRpc.Client.Data.RpcObject>>(rpcName, new object[] { long.Parse(domainID.ToString()), long.Parse(accountingUnitID.ToString()) });
                var localDetails = GetDispatchBillRowVersion();

                //保存要获取的派车明细ID
                var needInsertDetailID = new List<long?>();
                //平台和本地不一致的id
                var inconsistenceDetailID = new List<long>();

                //平台新添加的车辆信息id
                var CanInsertcarIDs = new List<long>();

                // An empty reply is treated as the platform having no details, so the else branch
                // clears the local table entirely.
                if (rpcFields.Count > 0)//平台有新的派车计划
                {
                    //本地原来无派车明细
                    if (localDetails == null || localDetails.Count() <= 0)
                    {
                        // An empty local table means every platform detail is fetched without
                        // comparing versions.
                        rpcFields.ForEach(x => needInsertDetailID.Add(x.Get<long>("Detail_ID")));
                    }
                    else
                    {

                        //查询平台有本地没有出现的派车明细
                        foreach (var item in rpcFields)
                        {
                            //平台派车明细ID
                            long detailID = item.Get<long>("Detail_ID");

                            var oldVersion = localDetails.Where(x => x.Detail_ID == detailID);

                            // A detail present locally with a different version is queued for
                            // delete-and-reinsert and skips the missing check. Example: platform
                            // {10:v3, 11:v1} and local {10:v2, 12:v1} yield 10 inconsistent and 11
                            // missing, and 12 is deleted below.
                            if (oldVersion != null && oldVersion.Count() > 0 && oldVersion.FirstOrDefault().RowVersion != item.Get<int>("RowVersion"))
                            {
                                //本地数据与平台不一致,需要重新获取
                                inconsistenceDetailID.Add(detailID);
                                continue;
                            }

                            if (oldVersion == null || oldVersion.Count() <= 0)
                            {
                                //本地无数据,需要获取
                                needInsertDetailID.Add(detailID);
                            }

                        }
                        //删除本地数据
                        foreach (var oldVersion in localDetails)
                        {
                            // Deletes local details that no platform record lists, such as 12 in
                            // the example.
                            if (!rpcFields.Any(x => x.Get<long>("Detail_ID") == oldVersion.Detail_ID))
                            {
                                //删除本地数据
                                Delete(oldVersion.Detail_ID);
                            }
                        }

                    }
                }
                else
                {
                    //未获取到派车明细,清空本地数据
                    Delete();
                }

                //删除本地数据与平台不一致的数据重新插入
                if (inconsistenceDetailID.Count() > 0)
                {
                    foreach (var item in inconsistenceDetailID)
                    {
                        // Deleting before re-queuing keeps one row per Detail_ID once the fresh
                        // record is inserted; in the example needInsertDetailID ends as [11, 10].
                        Delete(item);
                        needInsertDetailID.Add(item);
                    }
                }


                //同步派车明细
                if (needInsertDetailID.Count > 0)
                {
                    //插入平台有的
                    string rpcGetCarNamesByIDs = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetDispatchBillDetails";

                    // All queued IDs go in one call as a single array argument, and each returned
                    // record supplies ProductShift_ID, Detail_ID, BatchNumber_ID and RowVersion
                    // for Insert.
                    var rpcFields2 = Forks.JsonRpc.Client.RpcFacade.Call<List<Forks.JsonRpc.Client.Data.RpcObject>>(rpcGetCarNamesByIDs, new object[] { needInsertDetailID.ToArray() });
                    if (rpcFields2.Count() > 0)
                    {
                        foreach (var item in rpcFields2)
                        {
                            //插入到本地数据库
                            Insert(new DispatchBillDetail()
                            {
                                ProductShift_ID = item.Get<long?>("ProductShift_ID"),
                                Detail_ID = item.Get<long>("Detail_ID"),
                                BatchNumber_ID = item.Get<long?>("BatchNumber_ID"),
                                RowVersion = item.Get<int>("RowVersion")
                            });
                        }
                    }
                }
            }
        }
    }
}
