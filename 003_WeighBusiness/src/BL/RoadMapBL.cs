/*
 * Keeps a local copy of road-map input and output detail rows in step with the server, and reads
 * that copy back for display. SyncRoadMap compares server row versions with the local ones,
 * deletes stale or removed road maps, then fetches and inserts detail rows one at a time through
 * InputInsert and OutInsert. The read methods page or filter the local rows and then derive
 * quantities from BOM data: standard numbers, copies and totals for inputs, and product amounts
 * for outputs. Every write goes through ExcuteSql, which wraps a single statement in its own
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using FireBirdUtil.SqlUtils;
using Utils.Datas;
using WeighBusiness.Utils.SqlUtils;
using Forks.JsonRpc.Client.Data;
using Forks.JsonRpc.Client;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 路线
    /// </summary>
    public static class RoadMapBL
    {
        /// <summary>
        /// 删除投料单当前的缓存数据
        /// </summary>
        /// <param name="ID"></param>
        public static void DeleteOut(long ID)
        {
            // Removes every OutDetail row of one road map; the success flag from ExcuteSql is
            // discarded, so a failed delete goes unnoticed by the caller.
            string sql = SqlUtil.GetDeleteSql( "OutDetail","where RoadMap_ID=" + ID);
            ExcuteSql(sql);
        }

        /// <summary>
        /// Input-side counterpart of DeleteOut(long); clears every InputDetail row whose RoadMap_ID
        /// matches.
        /// </summary>
        public static void DeleteInput(long ID)
        {
            
            string sql = SqlUtil.GetDeleteSql("InputDetail", "where RoadMap_ID=" + ID);
            ExcuteSql(sql);
        }
        /// <summary>
        /// With no condition this clears the whole OutDetail table; SyncRoadMap uses it when the
        /// server reports no road maps at all.
        /// </summary>
        public static void DeleteOut()
        {

            string sql = SqlUtil.GetDeleteSql("OutDetail");
            ExcuteSql(sql);
        }

        /// <summary>
        /// Clears the whole InputDetail table, paired with DeleteOut() when the server list is
        /// empty.
        /// </summary>
        public static void DeleteInput()
        {

            string sql = SqlUtil.GetDeleteSql("InputDetail");
            ExcuteSql(sql);
        }

        /// <summary>
        /// Runs one statement inside its own transaction and reports whether it succeeded, so
        /// several calls in a row are not atomic together.
        /// </summary>
        private static bool ExcuteSql(string sql)
        { 
             bool ok;
             using (SqlHelperEx helper = new SqlHelperEx())
             {
                 // The transaction must be opened before executing so that the statement can be
                 // rolled back when ok comes back false.
                 helper.CreateTransaction();
                 helper.ExecuteNonQuery(sql,out ok);
                 if (!ok)
                     helper.Rollback();
                 else
                     helper.Commit();
             }
             return ok;
        }

        public static bool InputInsert(RoadMap_InputDetail input)
        {
            string b = "InputDetail";
            // Column names and values are matched by position, so both arrays must keep the same
            // order and length when a column is added or removed.
            string a = InsertUtil.GetInsertSql(b, new string[] {"Detail_ID","Goods_ID","Goods_Name","Goods_Code", "RoadMap_ID"
        , "RowVersion", "Routing_ID", "ProductShift_ID","RoadMap_Name"},new string[]{input.Detail_ID.ToString(),input.Goods_ID.ToString(),input.Goods_Name,input.Goods_Code,input.RoadMap_ID.ToString(),input.RowVersion,input.Routing_ID.ToString(),input.ProductShift_ID.ToString(),input.RoadMap_Name});
            return ExcuteSql(a);
        }


        public static bool OutInsert(RoadMap_OutputDetail input)
        {
            string b = "OutDetail";
            // This value array lines up with the column array below position by position; output
            // rows also carry ProductShift_Name, which input rows do not.
            string[] aa=new string[] {input.Detail_ID.ToString(),input.Goods_ID.ToString(),input.Goods_Name,input.Goods_Code,input.RoadMap_Name,input.ProductShift_ID.ToString(),input.ProductShift_Name,input.RoadMap_ID.ToString(),input.RowVersion,input.Routing_ID.ToString()};
            string a = InsertUtil.GetInsertSql(b,
             new string[] {"Detail_ID","Goods_ID","Goods_Name","Goods_Code", "RoadMap_Name","ProductShift_ID","ProductShift_Name"
        , "RoadMap_ID", "RowVersion", "Routing_ID"}, aa);
            return ExcuteSql(a);
        }
        
        /// <summary>
        /// 获取本地数据一共有多少页
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static int GetAllLocalRoadMap_InputPageCount(long? Routing_ID, long shiftId, string roadMap_Name)
        {
            // A null road-map name is compared as an empty string, and single quotes are doubled
            // so the name stays one SQL literal.
            string sql = "select count(Detail_ID) from {0} where Routing_ID={1} and ProductShift_ID = {2} and RoadMap_Name = '{3}'".FormatWith("InputDetail", Routing_ID, shiftId, (roadMap_Name ?? string.Empty).Replace("'", "''"));
            System.Data.DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0)
                return 0;
            // Pages hold six rows: 13 rows gives 2 full pages plus a remainder of 1, so 3 pages;
            // 12 rows gives exactly 2; 0 rows gives 0.
            int count = (int)dt.Rows[0][0];
            int shang = count / 6;
            int yu = count % 6;
            return yu > 0 ? shang + 1 : shang;
        }

        /// <summary>
        /// 本地数据库中的投料单信息
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_InputDetail> GetRoadMapInputDetail(long batchNumberId, long? Routing_ID, long shiftId, string roadMap_Name, RoadMap_OutputDetail outDetail, bool isBatch, int pageIndex, bool isbox)
        {
            // Loads one page of input rows for the batch, routing, shift and road-map name, then
            // tags each row with the batch flag before BOM figures are filled in.
            ObservableCollection<RoadMap_InputDetail> all = LocalQueryUtil.GetAllLocalRoadMap_InputDetail(batchNumberId, Routing_ID,roadMap_Name, shiftId, isBatch, pageIndex);
            all.ForEach(x => x.IsBatch = isBatch);

            // Without an output detail that has a Goods_ID there is nothing to scale against, so
            // the rows are returned with only the batch flag set.
            if (outDetail != null && outDetail.Goods_ID != null && all.Count > 0)
            {
                var bomSetDetails = BomSetBL.GetBomSetDetailNum(outDetail.Goods_ID.Value);
                if (bomSetDetails.Count > 0)
                {
                    foreach (var bomDetail in bomSetDetails)
                    {
                        // When several input rows share a goods id, only the first one receives
                        // the BOM-derived figures.
                        var details = all.Where(x => x.Goods_ID == bomDetail.Goods_ID);
                        if (details != null && details.Count() > 0)
                        {
                            var detail = details.FirstOrDefault();
                            detail.StandardNum = bomDetail.DetailNumber;
                            if (detail.StandardNum != 0 && detail.StandardNum != null)
                            {
                                // Copies is the input amount over the standard amount, rounded to
                                // one decimal: InputNum 25 and StandardNum 10 give 2.5; a null
                                // result becomes 0.
                                detail.Copies = ((detail.InputNum / detail.StandardNum) ?? 0).RoundWith(1);
                            }
                            // Checking Number against zero keeps the division below from failing.
                            if (bomDetail.DetailNumber != null && bomDetail.Number != 0)
                            {
                                // Scales the BOM detail amount by the output amount: ProductNum
                                // 200, Number 100 and DetailNumber 5 give 200 / 100 * 5 = 10; a
                                // null ProductNum yields 0.
                                decimal totalNum = (((outDetail.ProductNum / bomDetail.Number) * bomDetail.DetailNumber) ?? 0);
                                // Box mode always keeps three decimals; otherwise the 料包 input
                                // style rounds to one decimal and every other style to three.
                                if (isbox)
                                {
                                    detail.TotalNum = totalNum.RoundWith(3);
                                }
                                else
                                {
                                    if (bomDetail.InputStyle == InputStyle.料包)
                                    {
                                        detail.TotalNum = totalNum.RoundWith(1);
                                    }
                                    else
                                    {
                                        detail.TotalNum = totalNum.RoundWith(3);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return all;
        }


        /// <summary>
        /// 本地数据库中的投料单信息
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static List<RoadMap_InputDetail> GetAllLocalRoadMap_InputDetails(long? Routing_ID, long shiftId, string roadMap_Name)
        {
            // Only Detail_ID and Goods_ID are read, so all other properties of the returned
            // objects stay at their defaults.
            string sql = "select detail.Detail_ID,detail.Goods_ID from {0} detail  where Routing_ID={1} and ProductShift_ID = {2} and RoadMap_Name = '{3}'".FormatWith("InputDetail", Routing_ID, shiftId, (roadMap_Name ?? string.Empty).Replace("'", "''"));
            System.Data.DataTable dt = SqlHelperEx.DoQuery(sql);
            if(dt.Rows.Count == 0)
                return new List<RoadMap_InputDetail>();
            List<RoadMap_InputDetail> result = new List<RoadMap_InputDetail>();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                RoadMap_InputDetail redion = new RoadMap_InputDetail();
                // Both columns are converted with GetLongNum, the non-nullable conversion, unlike
                // the nullable one used in GetFinishedRoadMapID.
                redion.Detail_ID = dr[0].GetLongNum();
                redion.Goods_ID = dr[1].GetLongNum();
                result.Add(redion);
            }
            return result;
        }

        /// <summary>
        /// 本地数据库中的投料单信息
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static List<RoadMap_OutputDetail> GetAllLocalRoadMap_OutputDetails(long? Routing_ID, long shiftId)
        {
            // Output rows are filtered by routing and shift only; there is no road-map name
            // condition as on the input side.
            string sql = "select Detail_ID,Goods_ID from {0} where Routing_ID={1} and ProductShift_ID = {2}".FormatWith("OutDetail", Routing_ID, shiftId);
            System.Data.DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0)
                return new List<RoadMap_OutputDetail>();
            List<RoadMap_OutputDetail> result = new List<RoadMap_OutputDetail>();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                RoadMap_OutputDetail redion = new RoadMap_OutputDetail();
                redion.Detail_ID = dr[0].GetLongNum();
                redion.Goods_ID = dr[1].GetLongNum();
                result.Add(redion);
            }
            return result;
        }


        /// <summary>
        /// 本地数据库中的投料单信息
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_OutputDetail> GetRoadMapOutputDetail(long? Routing_ID, long shiftId, long bomSet_ID, decimal? produceCount)
        {
            // Loads the local output rows for a routing and shift, then computes each row's
            // ProductNum from the BOM set and the requested production count.
            ObservableCollection<RoadMap_OutputDetail> all = LocalQueryUtil.GetAllLocalRoadMap_OutputDetail(Routing_ID,shiftId);
            if (all.Count > 0)
            {
                // Goods_ID.Value throws if a loaded row has no goods id, so every output row is
                // expected to carry one.
                var bomSetDetails = BomSetBL.GetBomSet(bomSet_ID, all.Select(x => x.Goods_ID.Value).ToArray());
                foreach (var detail in all)
                {
                    var bomSetDetail = bomSetDetails.Where(x => x.Goods_ID == detail.Goods_ID);
                    if (bomSetDetail != null && bomSetDetail.Count() > 0)
                    {
                        BomSetBL.BomSetData bs = bomSetDetail.FirstOrDefault();
                        if (bs.Numbers.Count() > 0)
                        {
                            // num.Value below throws when produceCount is null and the BOM entry
                            // has numbers, so callers need to pass a value in that case.
                            decimal? num = produceCount;
                            foreach (var item in bs.Numbers)
                            {
                                if (item.Item1 != 0)
                                {
                                    // Each tuple scales the running amount as num / Item1 * Item2
                                    // + Item3: produceCount 100 with (50, 20, null) then (10, 3,
                                    // 1) gives 100 / 50 * 20 = 40, then 40 / 10 * 3 + 1 = 13.
                                    num = (num.Value / item.Item1) * item.Item2 + (item.Item3 ?? 0);
                                }
                                else
                                {
                                    // A zero divisor anywhere in the chain sets the amount to 0
                                    // and stops, so later tuples are ignored.
                                    num = 0;
                                    break;
                                }
                            }
                            //生成产品的数量（kg）
                            if (bs.InputStyle == InputStyle.料包)
                                detail.ProductNum = (num ?? 0).RoundWith(1);
                            else
                                detail.ProductNum = (num ?? 0).RoundWith(3);
                        }
                    }
                    else
                    {
                        // Goods missing from the BOM set take the requested production count
                        // unchanged and unrounded.
                        detail.ProductNum = produceCount;
                    }
                }
            }
            return all;
        }

        /// <summary>
        /// 获取本地数据一共有多少页
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static int GetAllLocalRoadMap_OutputPageCount(long? Routing_ID, long shiftId)
        {
            // Same six-rows-per-page rule as the input count, but filtered only by routing and
            // shift.
            string sql = "select count(Detail_ID) from {0} where Routing_ID={1} and ProductShift_ID = {2}".FormatWith("OutDetail", Routing_ID, shiftId);
            System.Data.DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0)
                return 0;
            int count = (int)dt.Rows[0][0];
            int shang = count / 6;
            int yu = count % 6;
            return yu > 0 ? shang + 1 : shang;
        }

        /// <summary>
        /// 本地数据库中的投料单信息
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_OutputDetail> GetRoadMapOutputDetail2(long? batchNumberId,long? Routing_ID, long shiftId, long bomSet_ID, decimal? produceCount,int outPutPageIndex)
        {
            // Paged and batch-filtered variant of GetRoadMapOutputDetail; the ProductNum
            // computation after loading is the same chain of scaling steps.
            ObservableCollection<RoadMap_OutputDetail> all = LocalQueryUtil.GetAllLocalRoadMap_OutputDetail2(Routing_ID, batchNumberId, shiftId, outPutPageIndex);
            if (all.Count > 0)
            {
                var bomSetDetails = BomSetBL.GetBomSet(bomSet_ID, all.Select(x => x.Goods_ID.Value).ToArray());
                foreach (var detail in all)
                {
                    var bomSetDetail = bomSetDetails.Where(x => x.Goods_ID == detail.Goods_ID);
                    if (bomSetDetail != null && bomSetDetail.Count() > 0)
                    {
                        BomSetBL.BomSetData bs = bomSetDetail.FirstOrDefault();
                        if (bs.Numbers.Count() > 0)
                        {
                            decimal? num = produceCount;
                            foreach (var item in bs.Numbers)
                            {
                                if (item.Item1 != 0)
                                {
                                    // Same step as in GetRoadMapOutputDetail: divide by Item1,
                                    // multiply by Item2, then add Item3 or 0.
                                    num = (num.Value / item.Item1) * item.Item2 + (item.Item3 ?? 0);
                                }
                                else
                                {
                                    num = 0;
                                    break;
                                }
                            }
                            //生成产品的数量（kg）
                            if (bs.InputStyle == InputStyle.料包)
                                detail.ProductNum = (num ?? 0).RoundWith(1);
                            else
                                detail.ProductNum = (num ?? 0).RoundWith(3);
                        }
                    }
                    else
                    {
                        detail.ProductNum = produceCount;
                    }
                }
            }
            return all;
        }

        /// <summary>
        /// Passes straight through to LocalQueryUtil; SyncRoadMap uses the RoadMap_ID and
        /// RowVersion of these rows to compare local data with the server.
        /// </summary>
        public static List<RoadMap_InputDetail> GetAllLocalRoadMapVersion() { 

            return LocalQueryUtil.GetAllLocalRoadMapVersion();
        
        }
        /// <summary>
        /// 同步投料批次
        /// </summary>
        public static void SyncRoadMap()
        {
            // Steps: fetch server road-map versions, classify each as new or changed against local
            // rows, delete road maps that vanished, then delete and re-fetch changed ones together
            // with the new ones.
            string url = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetRoadMapVersion";
            List<RpcObject> roadMapList = RpcFacade.Call<List<RpcObject>>(url);
            List<RoadMap_InputDetail> old = GetAllLocalRoadMapVersion();
            List<long?> needInsertMapID = new List<long?>();
            List<long?> needRefreshMapID = new List<long?>();
            if (roadMapList.Count > 0)
            {
                if (old == null || old.Count() <= 0)
                {
                    // With nothing stored locally, every server road map counts as new and no
                    // version comparison is needed.
                    roadMapList.ForEach(x => needInsertMapID.Add(x.Get<long>("ID")));
                }
                else
                {
                    #region check
                    foreach (RpcObject map in roadMapList)
                    {

                        long roadMap_ID = map.Get<long>("ID");
                        // Only the first local row of a road map is compared, so all of its rows
                        // are assumed to share one RowVersion.
                        var local = old.Where(x => x.RoadMap_ID == roadMap_ID);
                        if (local != null
                            && local.Count() > 0
                            && local.FirstOrDefault().RowVersion != map.Get<string>("RowVersion"))
                        {
                            needRefreshMapID.Add(roadMap_ID);
                        }
                        else if (local == null || local.Count() <= 0)
                        {
                            needInsertMapID.Add(roadMap_ID);
                        }
                    }
                    // Local road maps that are absent from the server list have both their input
                    // and output rows removed.
                    foreach (RoadMap_InputDetail oldVersion in old)
                    {
                      
                        //判断旧有的数据是否还存在新数据中，
                        if (!roadMapList.Any(x => x.Get<long>("ID") == oldVersion.RoadMap_ID))
                        {
                            //如果不存在则将旧版本的数据清空
                            DeleteInput(oldVersion.RoadMap_ID.Value);
                            DeleteOut(oldVersion.RoadMap_ID.Value);
                        }
                    }
                    #endregion
                }
            }
            else
            {
                // An empty server list wipes both tables; the insert and refresh lists stay empty,
                // so nothing is fetched afterwards.
                DeleteInput();
                DeleteOut();
            }
            if (needRefreshMapID.Count() > 0)
            {
                // Changed road maps are deleted first and then queued for insertion, so stale and
                // fresh rows never sit side by side.
                foreach (long? id in needRefreshMapID)
                {
                    DeleteInput(id.Value);
                    DeleteOut(id.Value);
                    needInsertMapID.Add(id);
                }
            }
            if (needInsertMapID.Count > 0)
            {
                url = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetRoadMapInputDetail";
                // Both detail calls receive the same id list, so input and output rows are fetched
                // for exactly the same road maps.
                var inputList = RpcFacade.Call<IList<RpcObject>>(url, null, needInsertMapID);
                url = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetRoadMapOutDetail";
                var outList = RpcFacade.Call<IList<RpcObject>>(url, null, needInsertMapID);
                if (inputList.Count() > 0)
                {
                    // Each row is inserted in its own transaction and the result is ignored, so
                    // one failed insert does not stop the rest.
                    foreach (RpcObject obj in inputList)
                    {
                        RpcObject map = obj;
                        InputInsert(new RoadMap_InputDetail
                        {
                            Detail_ID = map.Get<long>("ID"),
                            Goods_ID = map.Get<long?>("Goods_ID"),
                            Goods_Name = map.Get<string>("Goods_Name"),
                            Goods_Code = map.Get<string>("Goods_Code"),
                            RoadMap_ID = map.Get<long?>("RoadMap_ID"),
                            RowVersion = map.Get<string>("RowVersion"),
                            Routing_ID = map.Get<long?>("Routing_ID"),
                            ProductShift_ID = map.Get<long?>("ProductShift_ID"),
                            RoadMap_Name = map.Get<string>("RoadMap_Name")
                        });
                    }
                }
                if (outList.Count() > 0)
                {
                    // Output rows follow the same one-row-per-transaction insert path as the input
                    // rows above.
                    foreach (RpcObject obj in outList)
                    {
                        RpcObject map = obj;
                        OutInsert(new RoadMap_OutputDetail
                        {
                            Detail_ID = map.Get<long>("ID"),
                            Goods_ID = map.Get<long?>("Goods_ID"),
                            Goods_Name = map.Get<string>("Goods_Name"),
                            Goods_Code = map.Get<string>("Goods_Code"),
                            RoadMap_Name = map.Get<string>("RoadMap_Name"),
                            ProductShift_ID = map.Get<long?>("ProductShift_ID"),
                            ProductShift_Name = map.Get<string>("ProductShift_Name"),
                            RoadMap_ID = map.Get<long?>("RoadMap_ID"),
                            RowVersion = map.Get<string>("RowVersion"),
                            Routing_ID = map.Get<long?>("Routing_ID")
                        });
                    }
                }
            }
        }

        public static List<long?> GetFinishedRoadMapID(long? detailID) {
            // Lists the road maps recorded in FishRoad for one produce batch; the list is empty
            // when no rows match and may contain nulls, since values are read as nullable.
            string sql = "select RoadMap_ID from {0} where ProduceBatch_ID = {1}".FormatWith("FishRoad", detailID);
            System.Data.DataTable dt = SqlHelperEx.DoQuery(sql);
            List<long?> list = new List<long?>();
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    list.Add(dr[0].GetLongNullNum());
                }
            }
            return list;
 
        }
    }
}
