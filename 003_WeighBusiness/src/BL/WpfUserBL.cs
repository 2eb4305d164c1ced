/*
 * Keeps the local WpfUser table in step with the ERP system over JSON-RPC. SyncWpfUser first
 * fetches every remote user's ID and RowVersion and compares them with the local copies. It
 * deletes local users that are no longer listed remotely, and it replaces a user whose RowVersion
 * changed by deleting and reinserting it. Full records are fetched only for the IDs that need
 * inserting. The Save and Delete helpers each open their own transaction, so a sync is a series of
 * separate commits rather than one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 与ERP系统通讯的人员业务类
    /// </summary>
    public static class WpfUserBL
    {
        /// <summary>
        /// 获取变更唯一标识码的wpf人员信息
        /// </summary>
        /// <returns></returns>
        public static List<WpfUser> GetAllLocalWpfUserRowVersion()
        {
            return LocalQueryUtil.GetAllLocalWpfUserRowVersion();
        }

        /// <summary>
        /// 保存本地数据
        /// </summary>
        public static bool Save(WpfUser wpfUser)
        {
            return Insert(wpfUser);
        }

        private static bool Insert(WpfUser wpfUser)
        {
            var tableName = "WpfUser";
            // Save never updates an existing row; SyncWpfUser deletes a changed user before saving
            // it again.
            string[] columns ={ "WpfUser_Name","WpfUser_ID","Employee_Code","Department_ID","Employee_ID","RowVersion" };
            string[] values ={ 
                                wpfUser.WpfUser_Name,
                                wpfUser.WpfUser_ID.ToString(),
                                wpfUser.Employee_Code,
                                DataTypeUtil.ToStringNullIfNull(wpfUser.Department_ID),
                                DataTypeUtil.ToStringNullIfNull(wpfUser.Employee_ID),
                                wpfUser.RowVersion
        };
            var tempSql = InsertUtil.GetInsertSql(tableName, columns, values);
            var result = false;
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                sqlHelper.ExecuteNonQuery(tempSql, out result);

                if (!result)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();

            }
            return result;
        }


        /// <summary>
        /// 通过人员在Erp后台的ID加载本地人员
        /// </summary>
        public static WpfUser Load(long wpfUserID)
        {
            var wpfUser = LocalQueryUtil.GetLocalWpfUser(wpfUserID);
            return wpfUser;
        }
        /// <summary>
        ///删除
        /// </summary>
        /// <param name="ID"></param>
        public static void Delete(long ID)
        {
                // Matches on WpfUser_Id, the ERP-side ID, not a local row ID; a failed delete is
                // rolled back and nothing reports the outcome to the caller.
                var sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("WpfUser", "where WpfUser_Id=" + ID.ToString());
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                bool re;
                sqlHelper.ExecuteNonQuery(sql, out re);
                if (!re)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
            }
        }
                /// <summary>
        ///删除
        /// </summary>
        public static void Delete()
        {
            // Without a where clause, this statement removes every row of the WpfUser table.
            var sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("WpfUser");
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                bool re;
                sqlHelper.ExecuteNonQuery(sql, out re);
                if (!re)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
            }
        }

        /// <summary>
        /// 通过编码加载本地人员
        /// </summary>
        public static WpfUser LoadByCode(string code)
        {
            var wpfUser = LocalQueryUtil.GetLocalEmployeeByCode(code);
            return wpfUser;
        }

        /// <summary>
        /// 在线方式下通过编码加载员工姓名
        /// </summary>
        public static string OnLineLoadNameByCode(string code)
        {
            // Passes null for the ID list and the code as the second argument, the reverse of the
            // call in SyncWpfUser. Only the first result's Name is used, and an empty string is
            // returned when there is no result.
            var rpcObjectList = RpcFacade.Call<IList<RpcObject>>("/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetWpfUserInfoByIds", new object[] { null, code });
            if (rpcObjectList.Count() > 0)
            {
                return rpcObjectList[0].Get<string>("Name");
            }
            
            return string.Empty;
        }

        /// <summary>
        /// 同步所有人员基础数据
        /// </summary>
        public static void SyncWpfUser()
        {
            var rowVersionRpc = RpcFacade.Call<List<RpcObject>>("/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetWpfUserInfoRowVersion", new object[]{});

            var localWpfUserRowVersion = WpfUserBL.GetAllLocalWpfUserRowVersion();

            var needInsertUserID = new List<long?>();//需要插入的人员ID

            var modifyUserID = new List<long?>();

            if (rowVersionRpc.Count > 0)
            {
                // With no local rows, every remote ID is queued for insert without any comparison.
                if (localWpfUserRowVersion == null || localWpfUserRowVersion.Count() <= 0)
                {
                    rowVersionRpc.ForEach(rpc =>
                    {
                        needInsertUserID.Add(rpc.Get<long>("ID"));
                    });
                }
                else
                {
                    foreach (var rpc in rowVersionRpc)
                    {
                        var user_ID = rpc.Get<long>("ID");
                        var temp = localWpfUserRowVersion.Where(x => x.WpfUser_ID == user_ID);
                        // A local row whose RowVersion differs from the remote one is queued for
                        // replacement, and an equal RowVersion leaves it alone. For example,
                        // remote ID 7 with RowVersion "B" against local "A" goes to modifyUserID.
                        if (temp != null && temp.Count() > 0 && temp.FirstOrDefault().RowVersion != rpc.Get<string>("RowVersion"))
                        {
                            modifyUserID.Add(user_ID);
                        }
                        else if (temp == null || temp.Count() <= 0)
                        {
                            needInsertUserID.Add(user_ID);
                        }
                    }

                    // Local users whose ID is missing from the remote list are deleted one at a
                    // time, each in its own transaction.
                    foreach (var oldVersion in localWpfUserRowVersion)
                    {
                        if (!rowVersionRpc.Any(x => x.Get<long>("ID") == oldVersion.WpfUser_ID))
                        {
                            WpfUserBL.Delete(oldVersion.WpfUser_ID);
                        }
                    }
                }
            }
            else
            {
                // An empty remote list is taken to mean no users at all, so the local table is
                // emptied.
                WpfUserBL.Delete();
            }

            // Changed users are deleted first and then queued with the new ones, so they are
            // reinserted from fresh remote data instead of being updated in place.
            if (modifyUserID.Count() > 0)//删除本地版本
            {
                foreach (var userID in modifyUserID)
                {
                    WpfUserBL.Delete(userID.Value);
                    needInsertUserID.Add(userID);
                }
            }

            if (needInsertUserID.Count > 0)
            {
                // A single RPC fetches the full records for all queued IDs at once, passing null
                // for the code argument.
                var needNewWpfUserRpc = RpcFacade.Call<IList<RpcObject>>("/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetWpfUserInfoByIds", new object[] { needInsertUserID.ToArray(), null });
                if (needNewWpfUserRpc.Count() > 0)
                {
                    foreach (var rpcWpfUser in needNewWpfUserRpc)
                    {
                        // Each fetched record becomes a new local row that carries the remote
                        // RowVersion, which the next sync compares against.
                        WpfUserBL.Save(new WpfUser()
                        {
                            WpfUser_ID = rpcWpfUser.Get<long>("ID"),
                            WpfUser_Name = rpcWpfUser.Get<string>("Name"),
                            Employee_Code = rpcWpfUser.Get<string>("Code"),
                            Department_ID = rpcWpfUser.Get<long?>("Department_ID"),
                            Employee_ID = rpcWpfUser.Get<long?>("Employee_ID"),
                            RowVersion = rpcWpfUser.Get<string>("RowVersion")
                        });
                    }
                }
            }
        }
    }
}
