/*
 * Keeps a local copy of production plans, their cutting detail lines and their production batches
 * in step with the server over JSON-RPC, and serves that copy to the weighing screens.
 * SyncProductPlan compares server row versions with GetProductPlanRowVersion. It deletes local
 * plans that are gone or changed, then fetches detail lines and batches for the new or changed
 * plans and hands them to Insert, which writes all three tables in one transaction. The read
 * methods GetProductBatch and GetButcherDetails filter that copy by date and team.
 * UpdateButcherDetailFinish and UpdateButcherDetailFinishNum record weighing progress against a
 * detail line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;
using WeighBusiness.BO;
using FireBirdUtil.SqlUtils;
using Utils.Datas;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using System.Configuration;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 生产计划
    /// </summary>
    public static class ProductPlanBL
    {
        /// <summary>
        /// 获取本地生产计划ID
        /// </summary>
        /// <returns></returns>
        public static List<long> GetAllLocalProduceBatchDetailID()
        {
            // Reads every plan id from the local plan table, with no filter.
            string sql = "select ProductPlan_ID from {0}".FormatWith(TableNames.生产计划);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An empty table gives null, not an empty list, so callers must check for null before
            // iterating.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            List<long> ids = new List<long>();
            foreach (DataRow row in dt.Rows)
            {
                // The column comes back as a boxed Int32, and unboxing it straight to long would
                // throw InvalidCastException, so it is unboxed to int first and then widened.
                ids.Add((long)(int)row[0]);
            }
            return ids;
        }

        /// <summary>
        /// 获取本地RowVersion信息
        /// </summary>
        /// <returns></returns>
        public static List<ProductPlan> GetProductPlanRowVersion()
        {
            // This is the local side of the version comparison in SyncProductPlan: one (id,
            // RowVersion) pair per stored plan.
            DataTable dt =
                SqlHelperEx.DoQuery("select ProductPlan_ID,RowVersion from {0}".FormatWith(
                        TableNames.生产计划));
            if (dt.Rows.Count == 0)
            {
                // Unlike GetAllLocalProduceBatchDetailID, an empty table gives an empty list, so
                // SyncProductPlan can call Count() on it without a null check.
                return new List<ProductPlan>();
            }
            List<ProductPlan> data = new List<ProductPlan>();
            foreach (DataRow row in dt.Rows)
            {
                ProductPlan pp = new ProductPlan();
                // Both values are parsed through ToString, so any integral column type works, but
                // a value outside the int range makes int.Parse throw.
                pp.ProductPlan_ID = int.Parse(row[0].ToString());
                pp.RowVersion = int.Parse(row[1].ToString());
                data.Add(pp);
            }
            return data;
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="plans"></param>
        /// <param name="butcherDetails"></param>
        /// <param name="batchs"></param>
        public static void Insert(List<ProductPlan> plans, List<ButcherDetail> butcherDetails, List<ProductBatch> batchs)
        {
            // Plans, detail lines and batches are written in one transaction, so a failed row
            // leaves none of the three tables partly filled.
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                // succ starts false. If all three lists are empty, no statement runs, and the
                // check after the loops rolls back and returns without a commit.
                bool succ = false;
                string error = string.Empty;
                string sql = string.Empty;
                // Count() on a null list throws; SyncProductPlan always passes three non-null
                // lists, possibly empty.
                if (plans.Count() > 0)
                {
                    foreach (var item in plans)
                    {
                        sql = InsertUtil.GetInsertSql(TableNames.生产计划,
                            new string[]
                            {
                               "ProductPlan_ID",
                               "PlanDate",
                               "RowVersion"
                            },
                           new string[]
                            {
                                item.ProductPlan_ID.ToString(),
                                item.PlanDate.ToString(),
                                item.RowVersion.ToString()
                            });
                        she.ExecuteNonQuery(sql, out succ, out error);
                        // Only a failure that carries an error message rolls back and throws here.
                        // A failure with an empty message lets the loop go on and is left to the
                        // check after the loops.
                        if (!succ && !string.IsNullOrEmpty(error))
                        {
                            she.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }

                if (butcherDetails.Count() > 0)
                {
                    foreach (var item in butcherDetails)
                    {
                        // Column and value arrays are matched by position, so adding a column
                        // means adding its value at the same index.
                        sql = InsertUtil.GetInsertSql(TableNames.生产计划分割明细,
                      new string[]
                            {
                                "ProductPlan_ID",
                                "DetailID",
                                "Goods_Code",
                                "Goods_Name",
                                "Goods_Spec",
                                "Goods_MainUnit",
                                "Goods_ID",
                                "PlanNumber",
                                "IsFinish",
                                "Department_Name",
                                "Remark"
                            },
                     new string[]
                            {
                                item.ProductPlan_ID.ToString(),
                                item.DetailID.ToString(),
                                item.Goods_Code,
                                item.Goods_Name,
                                item.Goods_Spec,
                                item.Goods_MainUnit,
                                item.Goods_ID.ToString(),
                                item.PlanNumber==null?"null":item.PlanNumber.Value.ToString(),
                                item.IsFinish?"1":"0",
                                item.Department_Name,
                                item.Remark
                            });
                        she.ExecuteNonQuery(sql, out succ, out error);
                        if (!succ && !string.IsNullOrEmpty(error))
                        {
                            she.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }

                if (batchs.Count() > 0)
                {
                    foreach (var item in batchs)
                    {
                        // The batch row keeps its ProductPlan_ID, which lets Delete(long) remove
                        // it together with its plan.
                        sql = InsertUtil.GetInsertSql(TableNames.生产计划生产批次,
                            new string[]{"Batch_ID",
                        "Batch",
                        "BillDate",
                        "RowVersion",
                        "ProductPlan_ID"},
                         new string[]{item.Batch_ID.ToString(),item.Batch,item.BillDate.ToString(),item.RowVersion.ToString(),item.ProductPlan_ID.ToString()});
                        she.ExecuteNonQuery(sql, out succ, out error);
                        if (!succ && !string.IsNullOrEmpty(error))
                        {
                            she.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }


                // succ reflects only the last statement that ran. It is false here only when no
                // list had rows or the last statement failed without a message.
                if (!succ)
                {
                    she.Rollback();
                    return;
                }

                // The commit is reached only after every list has been written.
                she.Commit();
            }
        }

        /// <summary>
        /// 更新本地配货信息的完成状态
        /// </summary>
        /// <param name="detailId"></param>
        public static void UpdateButcherDetailFinish(long detailId)
        {
            // Setting IsFinish to 1 removes the line from GetButcherDetails, whose query keeps
            // only rows with IsFinish = 0.
            String sql = String.Format("update ButcherDetail set IsFinish = 1 where DetailID ={0}", detailId);
            bool isSuccess = true;
            using (SqlHelperEx sqlHe = new SqlHelperEx())
            {
                // Each call gets its own transaction, so the flag is committed at once and
                // independently of any other write.
                sqlHe.CreateTransaction();
                string error;
                sqlHe.ExecuteNonQuery(sql, out isSuccess, out error);
                // A failed update is rolled back and thrown, so the line is not taken as finished.
                if (!isSuccess)
                {
                    sqlHe.Rollback();
                    throw new ApplicationException(error);
                }
                sqlHe.Commit();
            }
        }

        /// <summary>
        /// 更新本地拆分详情的数据
        /// </summary>
        /// <param name="she2"></param>
        public static void UpdateButcherDetailFinishNum(decimal? finishNum, decimal? detailID, long? goodsId, SqlHelperEx she2 = null)
        {
            String sql = string.Empty;
            // This lookup runs through the static DoQuery, outside any transaction passed as she2.
            // It decides between updating and inserting, so each DetailID keeps a single
            // finish-number row.
            var dt = SqlHelperEx.DoQuery("select ID from {0} where DetailID = {1}".FormatWith(TableNames.生产计划分割明细完工数量, detailID));
            if (dt.Rows.Count > 0)
            {
                // An existing row has its total replaced, not added to; a null finishNum is stored
                // as 0. For example, detail 42 with a row already present and finishNum 12.5 gets
                // FinishNumber = 12.5.
                sql = String.Format("update ButcherFiniNum set FinishNumber = {0} where DetailID ={1}", finishNum ?? 0, detailID);
            }
            else
            {
                // With no row yet, one is inserted with the goods id. A null goodsId becomes an
                // empty string through Nullable ToString, and a null finishNum becomes 0.
                sql = InsertUtil.GetInsertSql(TableNames.生产计划分割明细完工数量, new string[]{"DetailID",
                        "Goods_ID",
                        "FinishNumber"},
                        new string[]{detailID.ToString(),goodsId.ToString(),(finishNum??0).ToString()});
            }
            bool isSuccess = true;
            string error;

            // With no transaction from the caller, the write gets its own transaction and is
            // committed at once.
            if (she2 == null)
            {
                using (SqlHelperEx sqlHe = new SqlHelperEx())
                {
                    sqlHe.CreateTransaction();
                    sqlHe.ExecuteNonQuery(sql, out isSuccess, out error);
                    if (!isSuccess)
                    {
                        sqlHe.Rollback();
                        throw new ApplicationException(error);
                    }
                    sqlHe.Commit();
                }
            }
            else
            {
                // With she2 the write joins the caller's transaction and is not committed here.
                // The caller owns the commit, and a failure rolls back the caller's whole
                // transaction and is thrown to the caller.
                she2.ExecuteNonQuery(sql, out isSuccess, out error);
                if (!isSuccess)
                {
                    she2.Rollback();
                    throw new ApplicationException(error);
                }
            }

        }


        /// <summary>
        /// 删除指定的记录
        /// </summary>
        /// <param name="ID"></param>
        public static string Delete(long ID)
        {
            // Removes one plan from the plan, detail and batch tables in that order. Each delete
            // runs only if the one before it succeeded, and any failure rolls back all three.
            bool succ = false;
            string middleMessage;
            using (SqlHelperEx sqlHe = new SqlHelperEx())
            {
                sqlHe.CreateTransaction();
                string sql = SqlUtil.GetDeleteSql(TableNames.生产计划, " where ProductPlan_ID=" + ID.ToString());
                sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                if (succ)
                {
                    sql = SqlUtil.GetDeleteSql(TableNames.生产计划分割明细, " where ProductPlan_ID=" + ID.ToString());
                    sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                }
                if (succ)
                {
                    sql = SqlUtil.GetDeleteSql(TableNames.生产计划生产批次, " where ProductPlan_ID=" + ID.ToString());
                    sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                }
                if (!succ) sqlHe.Rollback();
                else sqlHe.Commit();
            }
            // This is the message from the last statement that ran. SyncProductPlan treats a
            // non-empty message as failure, but the calls in its removal loop ignore it.
            return middleMessage;
        }

        /// <summary>
        /// 同步生产计划
        /// </summary>
        public static void SyncProductPlan()
        {
            // Both settings must be present and non-empty. Otherwise the sync does nothing at all,
            // and any other value must parse as a long or long.Parse throws.
            string domainID = ConfigurationManager.AppSettings["Domain_ID"];
            string accUnitID = ConfigurationManager.AppSettings["AccountingUnit_ID"];
            string getProductPlanRowVersionRpc = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProductPlanRowVersion";
            if (domainID != null && !string.IsNullOrEmpty(domainID.ToString()) && accUnitID != null && !string.IsNullOrEmpty(accUnitID.ToString()))
            {
                //处理生产计划
                List<Tuple<long?, int?, DateTime?>> versions = RpcFacade.Call<List<Tuple<long?, int?, DateTime?>>>(
                    getProductPlanRowVersionRpc, long.Parse(domainID), long.Parse(accUnitID));
                // The server tuples are read as Item1 = plan id, Item2 = row version and Item3 =
                // plan date.
                List<ProductPlan> oldversions = GetProductPlanRowVersion();
                List<long?> needInsertProductPlanID = new List<long?>();
                List<long?> needDeleteProductPlanID = new List<long?>();
                // An empty server list wipes all three local tables through Delete(), and its
                // returned message is not checked.
                if (versions.Count > 0)
                {
                    // With no local plans, every server plan goes straight to the insert list
                    // without comparing versions.
                    if (oldversions.Count() > 0)
                    {
                        foreach (var version in versions)
                        {
                            long? plan_ID = version.Item1;
                            var temp2 = oldversions.Where(x => x.ProductPlan_ID == plan_ID);
                            // A plan whose version differs is queued for delete and reinsert. For
                            // example, server (7, 3) against local (7, 2) queues 7 for delete,
                            // while a matching version is skipped.
                            if (temp2.Count() > 0 && temp2.FirstOrDefault().RowVersion != version.Item2)
                            {
                                needDeleteProductPlanID.Add(version.Item1);
                                continue;
                            }
                            // A server id with no local row is queued for insert only.
                            if (temp2.Count() == 0)
                            {
                                needInsertProductPlanID.Add(plan_ID);
                                continue;
                            }
                        }

                        //遍历删除服务端已不存在的本地数据
                        foreach (var oldVersion in oldversions)
                        {
                            // Local plans the server no longer lists are deleted at once, one
                            // transaction each.
                            if (!versions.Any(x => x.Item1 == oldVersion.ProductPlan_ID))
                            {
                                //删除
                                Delete(oldVersion.ProductPlan_ID);
                            }
                        }
                    }
                    else
                    {
                        versions.ForEach(x => needInsertProductPlanID.Add(x.Item1));
                    }
                }
                else
                {
                    // This branch runs only when the server returned no versions.
                    Delete();
                }

                #region 处理需要删除的计划信息
                if (needDeleteProductPlanID.Count() > 0)
                {
                    //更新需要同步的数据
                    foreach (var id in needDeleteProductPlanID)
                    {
                        //删除表
                        string temp = Delete(id.Value);
                        // A failed delete stops the whole sync before anything is fetched or
                        // inserted. Plans already deleted in this loop stay deleted.
                        if (!string.IsNullOrEmpty(temp))
                        {
                            throw new ApplicationException(temp);
                        }
                        // A changed plan is removed first and then added to the insert list, so
                        // its details and batches are rebuilt from the server and no stale rows
                        // stay behind.
                        needInsertProductPlanID.Add(id);
                    }
                }
                #endregion

                //遍历结果
                if (needInsertProductPlanID.Count > 0)
                {
                    //获取待更新的数据,进行更新
                    string getProducePlanButcherDetailDataRpc = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProducePlanButcherDetailData";
                    // One call fetches the detail lines for all plans being inserted, passing the
                    // ids as an array of nullable longs.
                    List<RpcObject> butcherDetailData =
                        RpcFacade.Call<List<RpcObject>>(getProducePlanButcherDetailDataRpc, needInsertProductPlanID.ToArray());
                    List<ProductPlan> planList = new List<ProductPlan>();
                    List<ButcherDetail> detailList = new List<ButcherDetail>();
                    List<ProductBatch> batchList = new List<ProductBatch>();
                    //整理分配数据
                    foreach (var planID in needInsertProductPlanID)
                    {
                        ProductPlan plan = new ProductPlan();
                        plan.ProductPlan_ID = planID.Value;
                        // Every id in the insert list came from versions, so First always finds a
                        // match. A null version or date from the server makes Value throw.
                        var planVersion = versions.Where(x => x.Item1 == planID).First();
                        plan.RowVersion = planVersion.Item2.Value;
                        plan.PlanDate = planVersion.Item3.Value;
                        planList.Add(plan);
                    }
                    // Plans with no detail lines are still inserted, with only their plan row.
                    if ((butcherDetailData.Count() > 0))
                    {
                        foreach (var item in butcherDetailData)
                        {
                            ButcherDetail temp = new ButcherDetail();
                            // Values are read from the RpcObject by field name, and IsFinish is
                            // not read, so every synced line starts unfinished.
                            temp.ProductPlan_ID = item.Get<long>("ProductPlan_ID");
                            temp.DetailID = item.Get<long>("DetailID");
                            temp.Goods_Code = item.Get<string>("Goods_Code");
                            temp.Goods_Name = item.Get<string>("Goods_Name");
                            temp.Goods_Spec = item.Get<string>("Goods_Spec");
                            temp.Goods_MainUnit = item.Get<string>("Goods_MainUnit");
                            temp.Goods_ID = item.Get<long>("Goods_ID");
                            temp.PlanNumber = item.Get<decimal?>("PlanNumber");
                            temp.Department_Name = item.Get<string>("Department_Name");
                            temp.Remark = item.Get<string>("Remark");
                            detailList.Add(temp);
                        }
                    }

                    // Batches come from a second RPC service, again in one call for all plans
                    // being inserted.
                    string getProductBatchDataRpc = "/MainSystem/B3_SolneRex/Rpcs/FourSplitBodyWeightClient/GetProductBatchData";
                    List<Tuple<string, long?, int?, DateTime?, long?>> productBatchData =
                        RpcFacade.Call<List<Tuple<string, long?, int?, DateTime?, long?>>>(
                        getProductBatchDataRpc, needInsertProductPlanID.ToArray());
                    if (productBatchData.Count() > 0)
                    {
                        foreach (var item in productBatchData)
                        {
                            ProductBatch temp = new ProductBatch();
                            temp.Batch = item.Item1;
                            // The tuple is read as Item1 = batch number, Item2 = batch id, Item3 =
                            // row version, Item4 = bill date and Item5 = plan id. Any null among
                            // the last four makes Value throw.
                            temp.Batch_ID = item.Item2.Value;
                            temp.RowVersion = item.Item3.Value;
                            temp.BillDate = item.Item4.Value;
                            temp.ProductPlan_ID = item.Item5.Value;
                            batchList.Add(temp);
                        }
                    }
                    // Everything fetched is written in one transaction. A failed row there throws
                    // out of SyncProductPlan after the deletes above have already been committed.
                    Insert(planList, detailList, batchList);
                }


            }
        }

        /// <summary>
        /// 根据日期获取生产批次
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static List<ProductBatch> GetProductBatch(DateTime date, DateTime startDate, bool isLoad)
        {
            // With isLoad false, the batches returned are those with BillDate from startDate up to
            // the day after date. With isLoad true, it is every batch billed before the day after
            // startDate, and date is ignored.
            List<ProductBatch> batchList = new List<ProductBatch>();
            string selectSql = string.Empty;
            if (!isLoad)
            {
                selectSql = "select Batch_ID,Batch from {0} where  BillDate >='{1}' and BillDate < '{2}'".
                 FormatWith(TableNames.生产计划生产批次, startDate, date.AddDays(1));
            }
            else
            {
                selectSql = "select Batch_ID,Batch from {0} where  BillDate < '{1}'".FormatWith(TableNames.生产计划生产批次, startDate.AddDays(1));

            }
            DataTable dataTable = SqlHelperEx.DoQuery(selectSql);
            if (dataTable.Rows.Count == 0)
            {
                // No rows gives an empty list, never null.
                return new List<ProductBatch>();
            }
            foreach (DataRow row in dataTable.Rows)
            {
                ProductBatch batch = new ProductBatch();
                // Only the id and batch number are filled in; the other ProductBatch fields keep
                // their defaults.
                batch.Batch_ID = DataTypeUtil.GetLongNum(row[0]);
                batch.Batch = row[1].ToString();
                batchList.Add(batch);
            }
            return batchList;
        }


        /// <summary>
        /// 删除表中的数据
        /// </summary>
        public static string Delete()
        {
            // Empties all three plan tables in order, stopping at the first failure and rolling
            // the whole set back.
            bool succ = false;
            string middleMessage;
            using (SqlHelperEx sqlHe = new SqlHelperEx())
            {
                sqlHe.CreateTransaction();
                // No where clause is passed, so every row of the table is deleted.
                string sql = SqlUtil.GetDeleteSql(TableNames.生产计划);
                sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                if (succ)
                {
                    sql = SqlUtil.GetDeleteSql(TableNames.生产计划分割明细);
                    sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                }
                if (succ)
                {
                    sql = SqlUtil.GetDeleteSql(TableNames.生产计划生产批次);
                    sqlHe.ExecuteNonQuery(sql, out succ, out middleMessage);
                }
                if (!succ) sqlHe.Rollback();
                else sqlHe.Commit();
            }
            return middleMessage;
        }

        /// <summary>
        /// 根据日期小组获取配货详情
        /// </summary>
        /// <param name="date"></param>
        /// <param name="startDate"></param>
        /// <param name="planTeamID"></param>
        /// <returns></returns>
        public static List<ButcherDetailData> GetButcherDetails(DateTime date, DateTime startDate, long planTeamID)
        {
            //获取详情
            List<ButcherDetailData> butcherDetail = new List<ButcherDetailData>();
            // Each detail line is joined to its plan for the date range and to the team output
            // table on Goods_ID, which ties the line to a team. The left join to finish numbers
            // keeps lines that were never weighed. Only unfinished lines for planTeamID with
            // PlanDate from startDate up to the day after date are returned.
            string selectSql = "select a.Goods_ID, a.Goods_Name,a.Goods_Spec,a.Goods_MainUnit,a.PlanNumber,a.DetailID,e.FinishNumber,a.Department_Name,a.Remark from {0} a inner join {1} b on a.ProductPlan_ID = b.ProductPlan_ID inner join {2} c on c.Goods_ID = a.Goods_ID inner join {3} d on c.ProductTeam_ID = d.ProductTeam_ID left outer join {4} e on a.DetailID = e.DetailID where b.PlanDate >='{5}' and b.PlanDate < '{6}' and a.IsFinish = 0 and d.ProductTeam_ID = {7}".
                FormatWith(TableNames.生产计划分割明细, TableNames.生产计划
                , TableNames.生产班组产出明细, TableNames.生产班组, TableNames.生产计划分割明细完工数量, startDate, date.AddDays(1), planTeamID);
            //获取物料编码 名称 ，规格
            if (!string.IsNullOrEmpty(selectSql))
            {
                // The query runs outside any transaction, so it sees only committed writes.
                DataTable dt = SqlHelperEx.DoQuery(selectSql);
                foreach (DataRow dr in dt.Rows)
                {
                    ButcherDetailData detail = new ButcherDetailData();
                    // These direct casts require Int32 and non-null text columns; a DBNull value
                    // throws InvalidCastException.
                    detail.Goods_ID = (int)dr[0];
                    detail.Goods_Name = (string)dr[1];
                    detail.Goods_Spec = (string)dr[2];
                    detail.Goods_MainUnit = (string)dr[3];
                    detail.PlanNumber = DataTypeUtil.GetDecimalNum(dr[4]);
                    detail.DetailID = (int)dr[5];
                    // FinishNumber is null for lines never recorded through
                    // UpdateButcherDetailFinishNum.
                    detail.FinishNum = DataTypeUtil.GetDecimalNum(dr[6]);
                    // A null department name or remark in the table makes these casts throw as
                    // well.
                    detail.Department_Name = (string)dr[7];
                    detail.Remark = (string)dr[8];
                    butcherDetail.Add(detail);
                }
            }
            // Empty when nothing matches, never null.
            return butcherDetail;
        }
    }
}
