/*
 * Keeps the local LittleCar table in step with the cars the server returns over JSON-RPC, and
 * looks up a car's weight by name. SyncLittleCar first fetches each car's ID and row version. It
 * deletes local cars the server no longer lists, then fetches full records only for queued IDs and
 * inserts them. Every insert or delete goes through ExcuteSql, which opens its own transaction per
 * statement, so a sync is a series of separate commits rather than one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using FireBirdUtil.SqlUtils;
using System.Data;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;
using Utils.Datas;
namespace WeighBusiness.BL
{
    /// <summary>
    /// 小车档案BL
    /// </summary>
    public static class LittleCarBL
    {
        /// <summary>
        /// 获取本地数据库的小车档案
        /// </summary>
        public static List<LittleCar> GetAllLocalLittleCar()
        {
            List<LittleCar> littleCars = LocalQueryUtil.GetAllLocalLittleCar();
            return littleCars;
        }

        /// <summary>
        /// 向表中插入一条新记录
        /// </summary>
        public static bool Insert(LittleCar input)
        {
            // The column names here and the values below are matched by position, so a new column
            // must be added at the same index in both arrays.
            string tableName = "LittleCar";
            string[] pkName = {
                                 "ERP_ID",
                                 "Name", 
                                 "Weight",
                                 "RowVersion"
                              };
            string[] pkValue = { 
                                 input.ERP_ID.ToString(), 
                                 input.Name,
                                 input.Weight.ToString(),
                                 input.RowVersion.ToString()
                               };

            string sql = InsertUtil.GetInsertSql(tableName, pkName, pkValue);
            return ExcuteSql(sql);
        }

        /// <summary>
        /// 删除小车
        /// </summary>
        public static void Delete(long ID)
        {
            // Removes every row with this ERP_ID; the success flag from ExcuteSql is dropped, so a
            // failed delete does not reach the caller.
            string sql = SqlUtil.GetDeleteSql("LittleCar", "where ERP_ID=" + ID);
            ExcuteSql(sql);
        }

        /// <summary>
        /// 删除所有小车
        /// </summary>
        public static void Delete()
        {
            string sql = SqlUtil.GetDeleteSql("LittleCar");
            ExcuteSql(sql);
        }

        /// <summary>
        /// Returns the weight from the first row whose Name equals the given name, or null when no
        /// row matches. Single quotes are doubled before the name is placed in the literal, so A'1
        /// becomes A''1. A null name formats as an empty string and matches only rows with an empty
        /// Name.
        /// </summary>
        public static decimal? GetWeight(string name)
        {
            string safeName = name == null ? null : name.Replace("'", "''");
            string sql = string.Format("select Weight from {0} where Name = '{1}'", "LittleCar", safeName);
            DataTable dataTable = SqlHelperEx.DoQuery(sql);
            if (dataTable.Rows.Count == 0) return null;
            return DataTypeUtil.GetDecimalNullNum(dataTable.Rows[0][0]);
        }

        /// <summary>
        /// 执行一次SQL语句（单条）
        /// </summary>
        /// <returns>如果执行失败则返回false；成功则返回true</returns>
        private static bool ExcuteSql(string sql)
        {
            bool result;
            // A fresh connection and transaction per statement: a false flag rolls back that one
            // statement only, and the flag is returned so Insert can report it.
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sql, out result);
                if (!result) she.Rollback();
                else she.Commit();
            }
            return result;
        }

        //同步小车
        public static void SyncLittleCar()
        {
            string carUrl = @"/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetLittleCarRowVersion";
            List<RpcObject> carRpcList = RpcFacade.Call<List<RpcObject>>(carUrl);
            List<LittleCar> localCars = GetAllLocalLittleCar();
            List<long?> needInsertCarID = new List<long?>();
            List<long?> needSyncCarID = new List<long?>();
            // An empty remote list clears the whole local table, and nothing is fetched
            // afterwards.
            if (carRpcList.Count > 0)
            {
                //如果本地小车数量为0，直接将所有从ERP获取到的小车的ID加入到缓存中
                if (localCars == null || localCars.Count() <= 0)
                {
                    carRpcList.ForEach(x => needInsertCarID.Add(x.Get<long?>("field3")));
                }
                else
                {
                    //如果本地小车数量大于0，则向缓存中加入需要从ERP同步的小车ID
                    foreach (var rpc in carRpcList)
                    {
                        // Example: remote cars 1 (version 5) and 2 (version 6), local cars 1
                        // (version 5) and 3. Car 1 matches and is skipped, car 2 has no local row
                        // and is queued in needSyncCarID, and car 3 is deleted below because the
                        // server no longer lists it.
                        long car_ID = rpc.Get<long>("field3");
                        IEnumerable<LittleCar> car = localCars.Where(x => x.ERP_ID == car_ID);
                        // True when the car has no local row or its local RowVersion differs from
                        // the server's, so new and changed cars are both queued here.
                        bool b = car == null || car.Count() <= 0 || car.FirstOrDefault().RowVersion != rpc.Get<int?>("field4");
                        if (b) 
                        { 
                            //需要更新小车到本地的情况。
                            needSyncCarID.Add(car_ID);
                        }
                        else if (car == null || car.Count() <= 0)
                        {
                            //新增小车到小车表中的情况。
                            needInsertCarID.Add(car_ID);
                        }
                    }
                    
                    //本地删除
                    foreach (var oldVersion in localCars)
                    {
                        if (carRpcList.Any(x => x.Get<long>("field3") == oldVersion.ERP_ID.Value) == false)
                        {
                            Delete(oldVersion.ERP_ID.Value);
                        }
                    }
                }
            }
            else
            {
                Delete();
            }

            if (needSyncCarID.Count() > 0)
            {
                // Each queued car is deleted locally before it is fetched again, so the later
                // insert does not leave two rows with the same ERP_ID.
                foreach (long? item in needSyncCarID)
                {
                    Delete(item.Value);
                    needInsertCarID.Add(item);
                }
            }
            if (needInsertCarID.Count > 0)
            {
                string interFaceName = @"/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetLittleCar";
                // One call fetches full records for all queued IDs. Fields map as field3 to
                // ERP_ID, field1 to Name, field2 to Weight and field4 to RowVersion, and each
                // record is inserted in its own transaction.
                IList<RpcObject> carList = RpcFacade.Call<IList<RpcObject>>(interFaceName, needInsertCarID.ToArray());
                if (carList.Count() > 0)
                {
                    foreach (RpcObject rr in carList)
                    {
                        Insert(new LittleCar()
                        {
                            ERP_ID = rr.Get<long?>("field3"),
                            Name = rr.Get<string>("field1"),
                            Weight = rr.Get<decimal?>("field2"),
                            RowVersion = rr.Get<int?>("field4")
                        });
                    }
                }
            }
        }
    }
}
