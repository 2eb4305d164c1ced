/*
 * Keeps the local Goods table in step with a remote list fetched over JSON-RPC by comparing goods
 * IDs and row versions. SyncGoods reads remote (ID, row version, display flag) tuples and local
 * (ID, row version) rows. It deletes local rows that are absent remotely, deletes and re-inserts
 * rows whose version differs, and inserts rows missing locally. Each insert or delete commits in
 * its own transaction through ExcuteSql, so a failure partway through leaves earlier changes in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.BO;
using System.Data;
using Forks.JsonRpc.Client;

namespace WeighBusiness.BL
{
    public static class GoodsBL
    {
        /// <summary>
        /// Only ID and RowVersion are read, so AllowDisplay keeps its default. An empty ID cell
        /// leaves Goods_ID at its default, but RowVersion is parsed unconditionally, so an empty
        /// version cell throws FormatException.
        /// </summary>
        public static List<Goods> GetAllLocalPSInfoVersion()
        {
            DataTable table = SqlHelperEx.DoQuery("select Goods_ID,RowVersion from Goods");
            if (table.Rows.Count == 0) return new List<Goods>();
            List<Goods> list = new List<Goods>();
            foreach (DataRow row in table.Rows)
            {
                Goods p = new Goods();
                string temp = row[0].ToString();
                if (!string.IsNullOrEmpty(temp))
                {
                    p.Goods_ID = int.Parse(temp);
                }

                p.RowVersion = int.Parse(row[1].ToString());
                list.Add(p);
            }
            return list;
        }

        public static bool Insert(Goods goods)
        {
            string sql = InsertUtil.GetInsertSql("Goods",
                new[] { "Goods_ID", "AllowDisplay", "RowVersion" },
                new[] { goods.Goods_ID.ToString(), goods.AllowDisplay.ToString(), goods.RowVersion.ToString() });

            return ExcuteSql(sql);
        }

        /// <summary>
        /// Commits only when ExecuteNonQuery reports success through its out flag, otherwise rolls
        /// back, and returns that flag; both Delete overloads discard it.
        /// </summary>
        private static bool ExcuteSql(string sql)
        {
            bool result;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                sqlHelper.ExecuteNonQuery(sql, out result);
                if (!result)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
            }
            return result;
        }

        public static void Delete(long ID)
        {
            // The ID is concatenated directly into the where clause.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("Goods", "where Goods_ID=" + ID);
            ExcuteSql(sql);
        }
        public static void Delete()
        {
            // With no condition, every row in Goods is removed.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("Goods");
            ExcuteSql(sql);
        }

        public static void SyncGoods()
        {
            //经历：增删改
            string funPath = @"/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetGoodsRowVersion";
            // Item1 is the goods ID, Item2 its row version and Item3 the display flag.
            List<Tuple<long?,int?,bool?>> remoteGoodsInfo = RpcFacade.Call<List<Tuple<long?, int?, bool?>>>(funPath);

            List<Goods> localGoodsInfo = GetAllLocalPSInfoVersion();
            List<long?> needInsertGoodsID = new List<long?>();
            List<long?> localNeedUpdateGoodsID = new List<long?>();

            if (remoteGoodsInfo.Count > 0)
            {
                if (localGoodsInfo != null && localGoodsInfo.Count() > 0)
                {
                    foreach (var p in remoteGoodsInfo)
                    {
                        var filteredGsInfo = localGoodsInfo.Where(gs => gs.Goods_ID == p.Item1);
                        // Example: local ID 5 at version 2 against remote (5, 3, true) queues an
                        // update; remote (7, 1, false) with no local 7 queues an insert; equal
                        // versions queue nothing. Both sides of the single bar on the else branch
                        // are evaluated.
                        if (filteredGsInfo != null && filteredGsInfo.Count() > 0 && filteredGsInfo.FirstOrDefault().RowVersion != p.Item2)
                        {
                            localNeedUpdateGoodsID.Add(p.Item1);
                        }
                        else if (filteredGsInfo == null | filteredGsInfo.Count() == 0)
                        {
                            needInsertGoodsID.Add(p.Item1);
                        }
                    }

                    //本地的过期的，需要去除
                    foreach (var p in localGoodsInfo)
                    {
                        // Local IDs missing from the remote list are deleted right away, before
                        // any inserts.
                        bool existInRemote = remoteGoodsInfo.Any(x => x.Item1 == p.Goods_ID);
                        if (!existInRemote)
                        {
                            Delete(p.Goods_ID);
                        }
                    }
                }
                else
                {
                    //本地没有网络有的，要全部从网络增加
                    foreach (var p in remoteGoodsInfo)
                    {
                        needInsertGoodsID.Add(p.Item1);
                    }
                }
            }
            else
            {
                //本地有网络没有,需要全部删除
                Delete();
            }

            //本地需要修改的、使其重新获取
            if(localNeedUpdateGoodsID.Count()>0)
            {
                // A changed row is deleted now and queued for insert, so it returns with the
                // remote version and display flag.
                foreach(var p in localNeedUpdateGoodsID)
                {
                    Delete(p.Value);
                    needInsertGoodsID.Add(p.Value);
                }
            }
            //需要网络增加的
            if (needInsertGoodsID.Count > 0)
            {
                if (remoteGoodsInfo.Count > 0)
                {
                    List<Tuple<long?, int?, bool?>> needInsertGsList = new List<Tuple<long?, int?, bool?>>();
                    foreach(var gsID in needInsertGoodsID)
                    {
                        // Every queued ID came from remoteGoodsInfo, so FirstOrDefault finds the
                        // first remote tuple with that ID.
                        needInsertGsList.Add(remoteGoodsInfo.Where(x=>x.Item1==gsID).FirstOrDefault());
                    }
                    foreach (var p in needInsertGsList)
                    {
                        Goods g = new Goods();
                        // Value throws InvalidOperationException if the remote tuple holds null in
                        // any field.
                        g.Goods_ID = p.Item1.Value;
                        g.RowVersion = p.Item2.Value;
                        g.AllowDisplay = p.Item3.Value;
                        // The insert result is ignored; a failed insert leaves the row absent, so
                        // the next sync queues it again.
                        Insert(g);
                    }
                }
            }
        }
    }
}
