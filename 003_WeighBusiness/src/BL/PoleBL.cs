/*
 * Mirrors the server's pole list into a local Pole table, using a row version to detect changes.
 * SyncPole reads server RpcObjects, where "field3" carries the ERP ID and "field4" the row
 * version, and compares them with GetAllLocalPole. It deletes stale or vanished rows, fetches full
 * records for new and changed IDs, and inserts them one at a time. Each insert or delete runs in
 * its own transaction through ExcuteSql, so a sync that stops midway keeps the steps already done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.BO;
using Utils.Datas;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;

namespace WeighBusiness.BL
{
    public static class PoleBL
    {
        public static List<Pole> GetAllLocalPole()
        {
            return LocalQueryUtil.GetAllLocalPole();
        }

        /// <summary>
        /// RowVersion must be set, because its Value is read with no null check, while a null
        /// Weight is written as DBCnst.strSQL_NULL.
        /// </summary>
        public static bool Insert(Pole input)
        {
            string sql = InsertUtil.GetInsertSql(Pole.cTableName, new string[]{
                Pole.cFN_ERP_ID,
                Pole.cFN_Name,
                Pole.cFN_Weight,
                Pole.cFN_RowVersion
            }, new string[]{
                input.ERP_ID.ToString(),
                input.Name,
                input.Weight == null ? DBCnst.strSQL_NULL : input.Weight.ToString(),
                input.RowVersion.Value.ToString()
            });

            return ExcuteSql(sql);
        }

        /// <summary>
        /// Returns true only when the statement succeeded and its transaction was committed.
        /// Otherwise the transaction is rolled back.
        /// </summary>
        private static bool ExcuteSql(string sql)
        {
            bool Success = false;
            using (var dal = new SqlHelperEx())
            {
                dal.CreateTransaction();
                dal.ExecuteNonQuery(sql, out Success);

                if (!Success)
                    dal.Rollback();
                else
                    dal.Commit();
            }
            return Success;
        }

        public static void Delete(long ID)
        {
            // Removes the local pole whose ERP_ID matches; other columns are not checked.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(Pole.cTableName, "where " + Pole.cFN_ERP_ID + "=" + ID.ToString());
            ExcuteSql(sql);
        }
        public static void Delete()
        {
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(Pole.cTableName);
            ExcuteSql(sql);
        }
        public static void SyncPole()
        {
            var rpcUrl = "/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetPoleRowVersion";
            var serverDatas = RpcFacade.Call<List<RpcObject>>(rpcUrl);
            var localDatas = GetAllLocalPole();
            var needInsertPoleID = new List<long?>();
            var needDeletePoleID = new List<long?>();
            if (serverDatas.Count > 0)
            {
                // With no local poles, every server ID is queued for insert.
                if (localDatas == null || localDatas.Count() <= 0)
                {
                    serverDatas.ForEach(x => needInsertPoleID.Add(x.Get<long>("field3")));
                }
                else
                {
                    foreach (var item in serverDatas)
                    {
                        var pole_ID = item.Get<long>("field3");
                        var result = localDatas.Where(x => x.ERP_ID == pole_ID);
                        // An ID found locally with a different "field4" version is queued for
                        // delete. An ID missing locally is queued for insert, and a matching
                        // version is left alone.
                        if (result != null && result.Count() > 0 && result.FirstOrDefault().RowVersion != item.Get<int?>("field4"))
                        {
                            needDeletePoleID.Add(pole_ID);
                        }
                        else
                        {
                            if (result == null || result.Count() <= 0)
                            {
                                needInsertPoleID.Add(pole_ID);
                            }
                        }
                    }

                    foreach (var oldVersion in localDatas)
                    {
                        // Local poles whose ERP_ID the server no longer lists are deleted
                        // immediately.
                        if (serverDatas.Any(x => x.Get<long>("field3") == oldVersion.ERP_ID) == false)
                        {
                            Delete(oldVersion.ERP_ID.Value);
                        }
                    }
                }
            }
            else
            {
                // An empty server list removes all local poles.
                Delete();
            }
            if (needDeletePoleID.Count() > 0)
            {
                foreach (var item in needDeletePoleID)
                {
                    Delete(item.Value);
                    // A changed pole is deleted and then re-queued so the fetch below brings back
                    // its current record.
                    needInsertPoleID.Add(item);
                }
            }
            if (needInsertPoleID.Count > 0)
            {
                string rpcUrl2 = "/MainSystem/B3FoodDeepProcess/Rpcs/BaseInfoRpc/GetPole";
                // Each record maps "field1" to Name, "field2" to Weight, "field3" to ERP_ID and
                // "field4" to RowVersion.
                var Datas = RpcFacade.Call<IList<RpcObject>>(rpcUrl2, needInsertPoleID.ToArray());

                if (Datas.Count() > 0)
                {
                    foreach (var data in Datas)
                    {
                        var pole = new Pole();
                        pole.ERP_ID = data.Get<long?>("field3");
                        pole.Name = data.Get<string>("field1");
                        pole.Weight = data.Get<decimal?>("field2");
                        pole.RowVersion = data.Get<int?>("field4");
                        Insert(pole);
                    }
                }
            }
        }
    }
}
