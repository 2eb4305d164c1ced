/*
 * Keeps a local copy of goods weight-float headers and their detail rows in step with a JSON-RPC
 * server, comparing a row version per header. SyncGoodsWeightFloat reads local ID/version pairs
 * through GetGoodsWeightFloatRowVersion and asks the server for its own pairs. It then deletes
 * local headers the server no longer lists or whose version differs, fetches details for new and
 * changed headers, and writes them with Insert. Insert and both Delete overloads each run inside
 * one SqlHelperEx transaction and roll back when a statement fails. GetGoodsWeightFloatData and
 * GetProductTeam are single-row lookups against local tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.JsonRpc.Client;
using WeighBusiness.BO;
using Utils.Datas;
using System.Configuration;
using WeighBusiness.Utils.SqlUtils;
using System.Data;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.Utils;

namespace WeighBusiness.BL
{
    public static class GoodsWeightFloatBL
    {
        /// <summary>
        /// 获取商品浮动
        /// </summary>
        /// <returns></returns>
        public static List<GoodsWeightFloat> GetGoodsWeightFloatRowVersion()
        {
            // Only the ID and RowVersion columns are read, since they are all the sync compares
            // against the server. Both are parsed from their text with int.Parse, so a column
            // holding NULL (empty text) would throw.
            var dt = SqlHelperEx.DoQuery("select GoodsWeightFloat_ID,RowVersion from {0}".FormatWith(GoodsWeightFloat.cTableName));
            if (dt.Rows.Count == 0) return new List<GoodsWeightFloat>();
            var floats = new List<GoodsWeightFloat>();
            GoodsWeightFloat float_;
            foreach (DataRow row in dt.Rows)
            {
                float_ = new GoodsWeightFloat();
                float_.GoodsWeightFloat_ID = int.Parse(row[0].ToString());
                float_.RowVersion = int.Parse(row[1].ToString());
                floats.Add(float_);
            }
            return floats;
        }

        /// <summary>
        /// 获取商品浮动值
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public static GoodsWeightFloat_Detail GetGoodsWeightFloatData(long? goodsId)
        {
            // Only the first matching row is used, and null is returned when no row matches
            // Goods_ID.
            var dt = SqlHelperEx.DoQuery("select StandardWeight,UpWeight from {0} where Goods_ID = {1}".FormatWith(GoodsWeightFloat_Detail.cTableName, goodsId));
            if (dt.Rows.Count == 0) return null;
            foreach (DataRow row in dt.Rows)
            {
                return new GoodsWeightFloat_Detail { StandardWeight = DataTypeUtil.GetDecimalNullNum(row[0]), UpWeight = DataTypeUtil.GetDecimalNullNum(row[1]) };
            }
            return null;
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="floats"></param>
        /// <param name="floatDetails"></param>
        public static void Insert(List<GoodsWeightFloat> floats, List<GoodsWeightFloat_Detail> floatDetails)
        {
            // Every header row and then every detail row goes through the same transaction, so
            // they are committed or rolled back together.
            using (var dal = new SqlHelperEx())
            {
                string msg = "";
                string sql = "";
                dal.CreateTransaction();
                bool success = false;
                #region 插入类目
                if (floats.Count() > 0)
                {
                    foreach (var product in floats)
                    {
                        sql = InsertUtil.GetInsertSql(GoodsWeightFloat.cTableName, new string[]
                        {
                            GoodsWeightFloat.cFN_GoodsWeightFloat_ID,
                            GoodsWeightFloat.cFN_RowVersion,
                        }, new string[]
                        { 
                            product.GoodsWeightFloat_ID.ToString(),
                            product.RowVersion.ToString(),
                        });
                        dal.ExecuteNonQuery(sql, out success, out msg);
                        // A failed statement that reports a message rolls back and throws at once.
                        // A failure with an empty message is not thrown here and is left to the
                        // success check after the loops.
                        if (!success && !string.IsNullOrEmpty(msg))
                        {
                            dal.Rollback(); throw new ApplicationException(msg);
                        }
                    }
                }
                #endregion

                #region 插入类目详细
                if (floatDetails.Count() > 0)
                {
                    foreach (var floatDetail in floatDetails)
                    {
                        // A null StandardWeight or UpWeight is passed as DBCnst.strSQL_NULL
                        // instead of its ToString text.
                        sql = InsertUtil.GetInsertSql(GoodsWeightFloat_Detail.cTableName, new string[]
                        {
                            GoodsWeightFloat_Detail.cFN_GoodsWeightFloat_ID,
                            GoodsWeightFloat_Detail.cFN_Goods_ID,
                            GoodsWeightFloat_Detail.cFN_DetailID,
                            GoodsWeightFloat_Detail.cFN_StandardWeight,
                            GoodsWeightFloat_Detail.cFN_UpWeight,
                        }, new string[]
                        { 
                            floatDetail.GoodsWeightFloat_ID.ToString(),
                            floatDetail.Goods_ID.ToString(),
                            floatDetail.DetailID.ToString(),
                            floatDetail.StandardWeight == null ? DBCnst.strSQL_NULL : floatDetail.StandardWeight.ToString(),
                            floatDetail.UpWeight == null ? DBCnst.strSQL_NULL : floatDetail.UpWeight.ToString(),
                        });
                        dal.ExecuteNonQuery(sql, out success, out msg);
                        if (!success && !string.IsNullOrEmpty(msg))
                        {
                            dal.Rollback(); throw new ApplicationException(msg);
                        }
                    }
                }
                #endregion

                // success holds only the result of the last statement run. If both lists are
                // empty, no statement runs, success stays false, and the empty transaction is
                // rolled back.
                if (!success)
                {
                    dal.Rollback();
                }
                else
                {
                    dal.Commit();
                }
            }
        }
        /// <summary>
        /// 删除1
        /// </summary>
        /// <param name="ID"></param>
        public static string Delete(long ID)
        {
            // Deletes the header with this ID and then its detail rows in one transaction. The
            // detail delete runs only if the header delete succeeded. The returned message comes
            // from the last statement run, and SyncGoodsWeightFloat treats a non-empty message as
            // an error.
            bool Success;
            string Msg;
            using (var dal = new SqlHelperEx())
            {
                dal.CreateTransaction();
                string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(GoodsWeightFloat.cTableName, " where " + GoodsWeightFloat.cFN_GoodsWeightFloat_ID + "=" + ID.ToString());
                dal.ExecuteNonQuery(sql, out Success, out Msg);
                if (Success)
                {
                    sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(GoodsWeightFloat_Detail.cTableName, " where " + GoodsWeightFloat_Detail.cFN_GoodsWeightFloat_ID + "=" + ID.ToString());
                    dal.ExecuteNonQuery(sql, out Success, out Msg);
                }

                if (!Success)
                    dal.Rollback();
                else
                    dal.Commit();
            }
            return Msg;
        }

        /// <summary>
        /// 同步商品浮动值
        /// </summary>
        public static void SyncGoodsWeightFloat()
        {
            // Without a Domain_ID app setting, the whole sync is skipped and nothing local
            // changes.
            var domainId = ConfigurationManager.AppSettings["Domain_ID"];
            var rpcUrl = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetGoodsWeightFloatRowVersion";
            if (!string.IsNullOrEmpty(domainId))
            {
                // The server returns (GoodsWeightFloat_ID, RowVersion) pairs for the domain.
                var serverDatas = RpcFacade.Call<List<Tuple<long?, int?>>>(rpcUrl, long.Parse(domainId));
                var localDatas = GetGoodsWeightFloatRowVersion();
                var needInsertGoodsWeightFloatID = new List<long?>();
                var needDeleteGoodsWeightFloatID = new List<long?>();
                if (serverDatas.Count > 0)
                {
                    if (localDatas.Count() > 0)
                    {
                        // Example: local {1:v3, 2:v1} and server {1:v4, 3:v1}. ID 1 has a
                        // different version and goes to the delete list, and ID 3 is missing
                        // locally and goes to the insert list. ID 2 is removed right away by the
                        // loop below because the server no longer lists it.
                        foreach (var item in serverDatas)
                        {
                            var float_ID = item.Item1;
                            var result = localDatas.Where(x => x.GoodsWeightFloat_ID == float_ID);
                            if (result != null && result.Count() > 0 && result.FirstOrDefault().RowVersion != item.Item2)
                            {
                                needDeleteGoodsWeightFloatID.Add(item.Item1);
                            }
                            else
                            {
                                if (result == null || result.Count() <= 0)
                                {
                                    needInsertGoodsWeightFloatID.Add(float_ID);
                                }
                            }
                        }

                        foreach (var oldVersion in localDatas)
                        {
                            if (!serverDatas.Any(x => x.Item1 == oldVersion.GoodsWeightFloat_ID))
                            {
                                GoodsWeightFloatBL.Delete(oldVersion.GoodsWeightFloat_ID);
                            }
                        }
                    }
                    else
                    {
                        // When there is no local data, every server ID is queued for insert.
                        serverDatas.ForEach(x => needInsertGoodsWeightFloatID.Add(x.Item1));
                    }
                }
                else
                {
                    // An empty server list clears both local tables through the parameterless
                    // Delete.
                    GoodsWeightFloatBL.Delete();
                }
                if (needDeleteGoodsWeightFloatID.Count() > 0)
                {
                    foreach (var item in needDeleteGoodsWeightFloatID)
                    {
                        // A non-empty message aborts the rest of the sync with an exception. A
                        // changed ID that was deleted is re-queued for insert so its fresh data
                        // are fetched. In the example above, the insert list becomes [3, 1].
                        var msg = GoodsWeightFloatBL.Delete(item.Value);
                        if (!string.IsNullOrEmpty(msg))
                        {
                            throw new ApplicationException(msg);
                        }
                        needInsertGoodsWeightFloatID.Add(item);
                    }
                }
                if (needInsertGoodsWeightFloatID.Count > 0)
                {
                    string rpcUrl2 = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetGoodsWeightFloatInDetailData";
                    // Each returned tuple is read below as header ID, Goods_ID, DetailID,
                    // StandardWeight, UpWeight.
                    var Datas = RpcFacade.Call<List<Tuple<long?, long?, long?, decimal?, decimal?>>>(rpcUrl2, needInsertGoodsWeightFloatID.ToArray(), 0);
                    var floats = new List<GoodsWeightFloat>();
                    var floatDetails = new List<GoodsWeightFloat_Detail>();
                    foreach (var floatId in needInsertGoodsWeightFloatID)
                    {
                        var float_ = new GoodsWeightFloat();
                        float_.GoodsWeightFloat_ID = floatId.Value;
                        // Every queued ID came from serverDatas, so First finds its server row
                        // version.
                        float_.RowVersion = serverDatas.Where(x => x.Item1 == floatId).First().Item2.Value;
                        floats.Add(float_);
                    }

                    // Headers are inserted even when the server returns no detail rows for them.
                    if (Datas.Count() > 0)
                    {
                        foreach (var data in Datas)
                        {
                            var floatDetail = new GoodsWeightFloat_Detail();
                            floatDetail.GoodsWeightFloat_ID = data.Item1.Value;
                            floatDetail.Goods_ID = data.Item2.Value;
                            floatDetail.DetailID = data.Item3.Value;
                            floatDetail.StandardWeight = data.Item4;
                            floatDetail.UpWeight = data.Item5;
                            floatDetails.Add(floatDetail);
                        }
                    }
                    GoodsWeightFloatBL.Insert(floats, floatDetails);
                }
            }
        }

        /// <summary>
        /// 删除1
        /// </summary>
        public static string Delete()
        {
            bool Success;
            string Msg;
            using (var dal = new SqlHelperEx())
            {
                dal.CreateTransaction();
                string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(GoodsWeightFloat.cTableName);
                dal.ExecuteNonQuery(sql, out Success, out Msg);
                if (Success)
                {
                    sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql(GoodsWeightFloat_Detail.cTableName);
                    dal.ExecuteNonQuery(sql, out Success, out Msg);
                }

                if (!Success)
                    dal.Rollback();
                else
                    dal.Commit();
            }
            return Msg;
        }

        /// <summary>
        /// 获取生产班组
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public static ProductTeam GetProductTeam(long? employeeId)
        {
            // Finds the production team linked to an employee. A null employeeId is substituted as
            // DBCnst.strSQL_NULL. Only the first row is returned, or null when there is none.
            var dt = SqlHelperEx.DoQuery("select ProductTeam_ID,Name," + ProductTeam.cFN_ProduceType + " from {0} where {1} = {2}".FormatWith(ProductTeam.cTableName, ProductTeam.cFN_Employee_ID, employeeId == null ? DBCnst.strSQL_NULL : employeeId.Value.ToString()));
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    return new ProductTeam { ProductTeam_ID = int.Parse(row[0].ToString()), Name = row[1].ToString(), ProduceType = row[2].ToString() };
                }
            }
            return null;
        }
    }
}
