/*
 * Keeps the local Dish table in step with the platform's dish list. SyncDish first fetches every
 * dish's ID and row version over JSON-RPC and compares them with the dishes read through
 * LocalQueryUtil. It sorts the IDs into ones to delete, ones to re-fetch because the version
 * differs, and ones missing locally. Each delete and insert goes through its own ExcuteSql
 * transaction, so a sync is a series of small commits rather than one atomic change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using FireBirdUtil.SqlUtils;

namespace WeighBusiness.BL
{
    public static class DishBL
    {
        /// <summary>
        /// 获取本地【菜品信息】
        /// </summary>
        /// <returns></returns>
        public static List<Dish> GetAllLocalDish()
        {
            return LocalQueryUtil.GetAllLocalDish();
        }

        public static bool Insert(Dish input)
        {
            string tableName = "Dish";

            string sql = InsertUtil.GetInsertSql(tableName,
                new string[]{
                    "ERP_ID",
                    "Name",
                    "Weight",
                    "RowVersion"
                },
               new string[]{
                    input.ERP_ID.ToString(),
                    input.Name,
                    input.Weight == null?"null":input.Weight.ToString(),
                    input.RowVersion.Value.ToString()
                });

            return ExcuteSql(sql);
        }

        private static bool ExcuteSql(string sql)
        {
            bool result = false;

            using (SqlHelperEx db = new SqlHelperEx())
            {
                db.CreateTransaction();
                // Success is taken from the out flag: false rolls the transaction back and is
                // returned as false, while true commits.
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }

            return result;
        }

        /// <summary>
        /// 删除本地【菜品信息】
        /// </summary>
        /// <returns></returns>
        public static void Delete(long ID)
        {
            // Matches on ERP_ID, the platform dish ID that SyncDish compares against, not on a
            // local key.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("Dish", "where ERP_ID=" + ID);

            ExcuteSql(sql);
        }

        /// <summary>
        /// 删除本地【菜品信息】全部数据
        /// </summary>
        /// <returns></returns>
        public static void Delete()
        {
            // No condition is passed, so every dish row is removed.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("Dish");

            ExcuteSql(sql);
        }

        /// <summary>
        /// 同步【菜品信息】
        /// </summary>
        public static void SyncDish()
        {
            string rpcName = "/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetDishRowVersion";
            // Each returned object carries the dish ID in field3 and its row version in field4.
            var rpcFields = Forks.JsonRpc.Client.RpcFacade.Call<List<Forks.JsonRpc.Client.Data.RpcObject>>(rpcName);
            var localDishs = GetAllLocalDish();

            //保存要获取的菜品ID
            var needInsertDishID = new List<long?>();

            //平台和本地不一致的id
            var inconsistenceDishID = new List<long?>();

            if (rpcFields.Count > 0)//平台有菜品信息
            {
                //本地原来无菜品信息
                if (localDishs == null || localDishs.Count() <= 0)
                {
                    // With nothing stored locally, every platform dish is fetched and no version
                    // check or delete pass is needed.
                    rpcFields.ForEach(x => needInsertDishID.Add(x.Get<long>("field3")));
                }
                else
                {
                    //查询平台有本地没有出现的菜品
                    foreach (var item in rpcFields)
                    {
                        //平台菜品ID
                        long car_ID = item.Get<long>("field3");

                        var oldVersion = localDishs.Where(x => x.ERP_ID == car_ID);

                        // A version mismatch, including a null on one side only, marks the dish
                        // for delete-and-reinsert. Example: platform {1:v2, 2:v1} and local {1:v1,
                        // 3:v1} give 1 as inconsistent and 2 as missing, and 3 is deleted by the
                        // loop below.
                        if (oldVersion != null && oldVersion.Count() > 0 && oldVersion.FirstOrDefault().RowVersion != item.Get<int?>("field4"))
                        {
                            //本地数据与平台不一致,需要重新获取
                            inconsistenceDishID.Add(car_ID);
                            continue;
                        }

                        if (oldVersion == null || oldVersion.Count() <= 0)
                        {
                            //本地无数据,需要获取
                            needInsertDishID.Add(car_ID);
                        }

                    }
                    //删除本地数据
                    foreach (var oldVersion in localDishs)
                    {
                        // A local dish whose ERP_ID matches no platform row is deleted;
                        // ERP_ID.Value throws if a local row has no ERP_ID.
                        if (!rpcFields.Any(x => x.Get<long>("field3") == oldVersion.ERP_ID))
                        {
                            //删除本地数据
                            Delete(oldVersion.ERP_ID.Value);
                        }
                    }

                }
            }
            else
            {
                //未获取到菜品信息,清空本地数据
                Delete();
            }

            //删除本地数据与平台不一致的数据重新插入
            if (inconsistenceDishID.Count() > 0)
            {
                foreach (var item in inconsistenceDishID)
                {
                    // The old row is removed before its ID joins the fetch list, so the later
                    // Insert does not leave two rows with that ERP_ID.
                    Delete(item.Value);
                    needInsertDishID.Add(item);
                }
            }

            //同步菜品信息
            if (needInsertDishID.Count > 0)
            {
                //插入平台有的
                string rpcLightMineralOilName = "/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetDish";
                // All collected IDs go in one array argument, and the reply holds full records:
                // field1 name, field2 weight, field3 ID and field4 row version. In the example the
                // call gets [2, 1].
                var rpcFields2 = Forks.JsonRpc.Client.RpcFacade.Call<IList<Forks.JsonRpc.Client.Data.RpcObject>>(rpcLightMineralOilName, new object[] { needInsertDishID.ToArray() });
                if (rpcFields2.Count() > 0)
                {
                    foreach (var item in rpcFields2)
                    {
                        //插入到本地数据库
                        Insert(new Dish()
                        {
                            ERP_ID = item.Get<long?>("field3"),
                            Name = item.Get<string>("field1"),
                            Weight = item.Get<decimal?>("field2"),
                            RowVersion = item.Get<int?>("field4")
                        });
                    }
                }
            }
        }
    }
}
