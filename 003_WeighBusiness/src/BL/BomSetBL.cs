/*
 * Keeps a local copy of bill-of-material sets (tables BomSet, BSDetail and BSApplyDetail) in step
 * with a remote system over JSON-RPC, and reads them back for weighing. SyncBomSet compares the
 * server's row versions with the local ones. It deletes sets that vanished or changed, then
 * fetches full rows for new and changed sets and writes them with Insert in one transaction.
 * GetBomSet resolves the materials of a set recursively: GetDetails reads a set's detail rows, and
 * each package row (InputStyle 1) goes to GetDetailsByPackage, which finds the sets producing that
 * goods and expands them in turn. Every expanded row carries the chain of number triples from the
 * sets above it, collected in the static resultList, which GetBomSet clears first and filters at
 * the end.
 */
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utils.Datas;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.BL
{
    public static class BomSetBL
    {

        

        /// <summary>
        /// One material row of a resolved BOM. Which fields are filled depends on the builder:
        /// GetDetails sets Goods_ID, InputStyle and Numbers; GetDetailsByPackage sets BomSet_ID,
        /// Goods_ID and Numbers; GetBomSetDetailNum sets Goods_ID, Number, DetailNumber and
        /// InputStyle.
        /// </summary>
        public class BomSetData
        {
            public long BomSet_ID { get; set; }
            public long BomSet_Detail_ID { get; set; }
            public decimal? Number { get; set; }
            public long? Goods_ID { get; set; }
            public decimal? DetailNumber { get; set; }
            /// <summary>
            /// Null when the stored style is empty or is neither 1 nor 2.
            /// </summary>
            public InputStyle? InputStyle { get; set; }

            /// <summary>
            /// Chain of (BomSet.Number, BSDetail.Number, BSDetail.FixedNumber) triples, outermost
            /// set first. GetDetails copies the parent's chain and then appends its own row, so a
            /// material two package levels deep holds two triples. It starts as an empty list so
            /// callers can Add without a null check.
            /// </summary>
            public List<Tuple<decimal?, decimal?, decimal?>> Numbers { get { return mNumbers; } set { mNumbers = value; } }
            private List<Tuple<decimal?, decimal?, decimal?>> mNumbers = new List<Tuple<decimal?, decimal?, decimal?>>();
        }

        /// <summary>
        /// Local row version per set, compared against the server's versions in SyncBomSet.
        /// </summary>
        public static List<BomSet> GetBomSetRowVersion()
        {
            return LocalQueryUtil.GetBomSetRowVersion();
        }

        /// <summary>
        /// Static accumulator of every detail row found during one GetBomSet call, across all
        /// recursion levels. GetBomSet clears it before starting, so its contents reflect only the
        /// latest call.
        /// </summary>
        private static List<BomSetData> resultList = new List<BomSetData>();
        /// <summary>
        /// Reads the detail rows of setData.BomSet_ID. It appends every row to resultList and
        /// returns only the package rows (style 1) that still need expanding. setData.Numbers is
        /// the chain inherited from the sets above, and it is copied into each row.
        /// </summary>
        private static List<BomSetData> GetDetails(BomSetData setData)
        {
            var sql = string.Empty;
            var sqlFormat = @"select b.Goods_ID,b.InputStyle,b.Number,a.Number,b.FixedNumber from BomSet a inner join BSDetail b on a.BomSet_ID = b.BomSet_ID where a.BomSet_ID = {1}";
            // Only {1} appears in the format, so the empty sql passed as {0} is ignored and the
            // BomSet_ID is placed directly into the where clause.
            sql = string.Format(sqlFormat,sql, setData.BomSet_ID);
            var ds = SqlHelperEx.DoQuery(sql);
            var list = new List<BomSetData>();
            // A set with no details adds nothing to resultList and ends recursion on this branch.
            if (ds.Rows.Count == 0) return list;
            foreach (DataRow dataRow in ds.Rows)
            {
                var setData2 = new BomSetData();
                // Parsed as int, then widened to the long? property.
                setData2.Goods_ID = int.Parse(dataRow[0].ToString());
                var inputStyle = dataRow[1].ToString();
                if (!String.IsNullOrEmpty(inputStyle))
                {
                    var Style = int.Parse(inputStyle);
                    // Style 1 rows are both returned for expansion and kept in resultList. Style 2
                    // rows are kept only in resultList and mapped to 直接. Any other value is kept
                    // with InputStyle null.
                    if (Style == 1)
                    {
                        setData2.InputStyle = InputStyle.料包;
                        list.Add(setData2);
                    }
                    else if(Style == 2)
                    {
                        setData2.InputStyle = InputStyle.直接;
                    }
                }

                // Columns 2, 3 and 4 are b.Number, a.Number and b.FixedNumber. The triple below
                // stores them in the order (a.Number, b.Number, FixedNumber).
                var tempnumber = DataTypeUtil.GetDecimalNullNum(dataRow[2]);
                var tempnumber2 = DataTypeUtil.GetDecimalNullNum(dataRow[3]);
                var tempnumber3 = DataTypeUtil.GetDecimalNullNum(dataRow[4]);
                // Copies the inherited chain into new tuples before adding this row's triple. For
                // example, parent chain [(100, 5, null)] plus this row's (50, 2, 0) gives [(100,
                // 5, null), (50, 2, 0)].
                if (setData.Numbers.Count() > 0)
                {
                    foreach (var t in setData.Numbers)
                    {
                        setData2.Numbers.Add(new Tuple<decimal?, decimal?, decimal?>(t.Item1, t.Item2, t.Item3));
                    }
                }
                setData2.Numbers.Add(new Tuple<decimal?, decimal?, decimal?>(tempnumber2,tempnumber,tempnumber3));
                
                // Every row, package or not, goes into the shared result, so a package goods is
                // listed itself as well as through its expanded contents.
                resultList.Add(setData2);
            }

            return list;
        }
        /// <summary>
        /// Expands package rows. For each package goods, it finds the sets that BSApplyDetail lists
        /// as producing it and passes the package's Numbers chain down to them. It then calls
        /// GetDetails on each, recursing again for any packages those sets contain. Recursion ends
        /// on a branch when a level yields no package rows.
        /// </summary>
        private static void GetDetailsByPackage(List<BomSetData> datalist)
        {
            // Builds an IN list from the package Goods_IDs; for example, goods 20 and 21 give "in
            // (20,21)".
            var sql = string.Format(@"select BomSet_ID,Goods_ID from BSApplyDetail where Goods_ID in ({0})",string.Join(",",datalist.Select(x => x.Goods_ID)));
            var ds = SqlHelperEx.DoQuery(sql);
            // This local list shadows the static resultList. It holds the producing sets to expand
            // next, not final results.
            List<BomSetData> resultList = new List<BomSetData>();
            if (ds.Rows.Count > 0)
            {
                foreach (DataRow dataRow in ds.Rows)
                {
                    var setData2 = new BomSetData();
                    setData2.BomSet_ID = int.Parse(dataRow[0].ToString());
                    setData2.Goods_ID = int.Parse(dataRow[1].ToString());
                    // If the same package goods appears more than once in datalist, only the first
                    // row's chain is inherited.
                    var datasetdata = datalist.Where(x => x.Goods_ID == setData2.Goods_ID);
                    if (datasetdata != null && datasetdata.Count() > 0)
                    {
                        foreach (var t in datasetdata.FirstOrDefault().Numbers)
                        {
                            setData2.Numbers.Add(new Tuple<decimal?, decimal?, decimal?>(t.Item1, t.Item2, t.Item3));
                        }
                    }
                    resultList.Add(setData2);
                }
            }
            if (resultList.Count > 0)
            {
                // Each apply row is expanded on its own with its own inherited chain, so a set
                // listed for several packages is read once per listing.
                for (int i = 0; i < resultList.Count; i++)
                {
                    if (resultList[i] != null)
                    {
                        var setdata = GetDetails(resultList[i]);
                        if (setdata.Count > 0)
                        {
                            GetDetailsByPackage(setdata);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each requested goods, in request order, returns the first resolved detail row of
        /// that goods found within bomSet_ID, including goods reached through nested packages.
        /// Goods not found are skipped, so the result may be shorter than Goods_IDs. With no
        /// Goods_IDs it returns an empty list without querying.
        /// </summary>
        public static List<BomSetData> GetBomSet(long bomSet_ID, params long[] Goods_IDs)
        {

            
            var result = new List<BomSetData>();
            resultList.Clear();
            if (Goods_IDs.Length <= 0)
                return new List<BomSetData>();
            
            var list = GetDetails(new BomSetData {BomSet_ID = bomSet_ID});
            if (list.Count > 0)
            {
                GetDetailsByPackage(list);
            }
            // resultList holds the top-level set's rows before any package expansion, so a goods
            // present both directly and inside a package resolves to its top-level row.
            for (int i = 0; i < Goods_IDs.Length; i++)
            {
                var temp = resultList.Where(x => x.Goods_ID == Goods_IDs[i]);
                if(temp != null && temp.Count() > 0)
                {
                    result.Add(temp.FirstOrDefault());
                }
            }
            
            return result;
            
        }
        /// <summary>
        /// Writes all three row kinds in one transaction, in the order sets, details, apply rows.
        /// Nulls become the literal text null, and InputStyle is stored as its integer value. A
        /// statement that fails with an error message rolls back the transaction and throws
        /// ApplicationException.
        /// </summary>
        public static void Insert(List<BomSet> bomSets,List<BomSet_Detail> bomSet_Details,List<BomSet_ApplyDetail> bomSet_ApplyDetails)
        {
            using (var sqlCommand = new SqlHelperEx())
            {
                sqlCommand.CreateTransaction();

                bool b = false;
                string error;
               if (bomSets != null && bomSets.Count() > 0)
                {
                    foreach (var item in bomSets)
                    {
                        string tableName = "BomSet";
                        string[] strarr = new string[] { "BomSet_ID", "BomSet_Date", "Number", "RowVersion" };
                        string[] strarr2 = new string[] { item.BomSet_ID.ToString(), item.Date == null ? "null" : item.Date.Value.ToString(),
                            item.Number == null ? "null" : item.Number.ToString(),
                            item.RowVersion.ToString()
                        };
                        string insertSql = InsertUtil.GetInsertSql(tableName, strarr, strarr2);
                        sqlCommand.ExecuteNonQuery(insertSql, out b, out error);
                        if (!b && !string.IsNullOrEmpty(error))
                        {
                            sqlCommand.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }
               if (bomSet_Details != null && bomSet_Details.Count() > 0)
                {
                    foreach (var item in bomSet_Details)
                    {
                        string tableName = "BSDetail";
                        string[] strarr = new string[] { "BomSet_ID", "BomSet_Detail_ID", "Number", "Goods_ID", "InputStyle","UnitPrecent","FixedNumber" };
                        string[] strarr2 = new string[] { item.BomSet_ID.ToString(), item.BomSet_Detail_ID.ToString(),
                            item.Number == null ? "null" : item.Number.ToString(),
                            item.Goods_ID.ToString(),
                            item.InputStyle == null ? "null" : ((int)item.InputStyle.Value).ToString(),
                            item.UnitPrecent == null ? "null" : item.UnitPrecent.ToString(),
                            item.FixedNumber == null ? "null" : item.FixedNumber.ToString(),
                        };
                        string insertSql = InsertUtil.GetInsertSql(tableName, strarr, strarr2);
                        sqlCommand.ExecuteNonQuery(insertSql, out b, out error);
                        if (!b && !string.IsNullOrEmpty(error))
                        {
                            sqlCommand.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }
               if (bomSet_ApplyDetails != null && bomSet_ApplyDetails.Count() > 0)
                {
                    foreach (var item in bomSet_ApplyDetails)
                    {
                        string tableName = "BSApplyDetail";
                        string[] strarr = new string[] { "BomSet_ID", "BomSet_Detail_ID", "Goods_ID"};
                        string[] strarr2 = new string[] { item.BomSet_ID.ToString(), item.BomSet_Detail_ID.ToString(), item.Goods_ID.ToString() };
                        string insertSql = InsertUtil.GetInsertSql(tableName, strarr, strarr2);
                        sqlCommand.ExecuteNonQuery(insertSql, out b, out error);
                        if (!b && !string.IsNullOrEmpty(error))
                        {
                            sqlCommand.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }
                
                // b holds the outcome of the last executed statement only. If all three lists are
                // null or empty, nothing runs, b stays false and the empty transaction is rolled
                // back.
                if (!b)
                {
                    sqlCommand.Rollback();
                }
                else
                {
                    sqlCommand.Commit();
                }
            }
        }

        /// <summary>
        /// Runs one statement in its own transaction, committing on success and rolling back
        /// otherwise, and returns whether it succeeded.
        /// </summary>
        static bool ExcuteSql(string sql)
        {
            bool result;

            using (var sqlCommand = new SqlHelperEx())
            {
                sqlCommand.CreateTransaction();


                sqlCommand.ExecuteNonQuery(sql, out result);

                if (!result)
                    sqlCommand.Rollback();
                else
                    sqlCommand.Commit();

            }

            return result;
        }
        
        /// <summary>
        /// Removes one set from BomSet, BSDetail and BSApplyDetail in one transaction. Each delete
        /// runs only if the previous one succeeded, and a failure rolls back all three. Returns the
        /// error text of the last statement run; SyncBomSet treats a non-empty value as failure.
        /// </summary>
        public static string Delete(long ID)
        {
            bool b;
            string error;
            using (SqlHelperEx sqlCommand = new SqlHelperEx())
            {
                sqlCommand.CreateTransaction();
                string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BomSet", " where BomSet_ID=" + ID);
                sqlCommand.ExecuteNonQuery(sql, out b,out error);
                if(b)
                {
                    string sql1 = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BSDetail", " where BomSet_ID=" + ID);
                    sqlCommand.ExecuteNonQuery(sql1, out b, out error);
                }
                if(b)
                {
                    string sql2 = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BSApplyDetail", " where BomSet_ID=" + ID);
                    sqlCommand.ExecuteNonQuery(sql2, out b, out error);
                }
                if (!b)
                {
                    sqlCommand.Rollback();
                }
                else
                {
                    sqlCommand.Commit();
                }
            }
            return error;
        }
        /// <summary>
        /// Same three-table delete as Delete(long), but GetDeleteSql gets only the table name with
        /// no where clause. SyncBomSet calls it when the server reports no sets.
        /// </summary>
        public static string Delete()
        {
            bool b;
            string error;
            using (SqlHelperEx sqlCommand = new SqlHelperEx())
            {
                sqlCommand.CreateTransaction();
                string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BomSet");
                sqlCommand.ExecuteNonQuery(sql, out b, out error);
                if (b)
                {
                    string sql1 = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BSDetail");
                    sqlCommand.ExecuteNonQuery(sql1, out b, out error);
                }
                if (b)
                {
                    string sql2 = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("BSApplyDetail");
                    sqlCommand.ExecuteNonQuery(sql2, out b, out error);
                }
                if (!b)
                {
                    sqlCommand.Rollback();
                }
                else
                {
                    sqlCommand.Commit();
                }
            }
            return error;
        }

        /// <summary>
        /// Finds the first set whose BSApplyDetail lists goods_ID and returns each of that set's
        /// detail rows. DetailNumber comes from BSDetail.Number and Number from BomSet.Number. Only
        /// the first matching set is used, and no match returns an empty list. Unlike GetDetails,
        /// package rows are not expanded.
        /// </summary>
        public static List<BomSetData> GetBomSetDetailNum(long goods_ID)
        {
            var list = new List<BomSetData>();
            var sqlformat = @"select b.BomSet_ID from BomSet a inner join BSAPPLYDetail b on a.BomSet_ID = b.BomSet_ID where b.Goods_ID = {0}";
            var sql = string.Format(sqlformat, goods_ID);
            var table = SqlHelperEx.DoQuery(sql);
            if (table.Rows.Count == 0) return list;
            long bomSet_ID;
            bomSet_ID = int.Parse(table.Rows[0][0].ToString());
            // The left outer join keeps detail rows that have no matching BomSet row; for those,
            // the Number column is empty and Number stays null.
            var sqlformat2 = @"select Goods_ID,a.Number,b.Number,a.InputStyle from BSDetail a left outer join BomSet b on a.BomSet_ID = b.BomSet_ID where a.BomSet_ID = {0}";
            var sql2 = string.Format(sqlformat2, bomSet_ID);
            var table2 = SqlHelperEx.DoQuery(sql2);
            if (table2.Rows.Count == 0) return list;
            foreach (DataRow row in table2.Rows)
            {
                var bomset = new BomSetData();
                bomset.Goods_ID = int.Parse(row[0].ToString());
                var detailNumber = row[1].ToString();
                if(!string.IsNullOrEmpty(detailNumber))
                {
                    bomset.DetailNumber = decimal.Parse(detailNumber);
                }
                var number = row[2].ToString();
                if(!string.IsNullOrEmpty(number))
                {
                    bomset.Number = decimal.Parse(number);
                }
                var style = row[3].ToString();
                if(!string.IsNullOrEmpty(style))
                {
                    // Same mapping as GetDetails: 1 is 料包, 2 is 直接, and other values leave
                    // InputStyle null.
                    var style2 = int.Parse(style);
                    if (style2 == 1)
                    {
                        bomset.InputStyle = InputStyle.料包;
                    }
                    else if (style2 == 2)
                    {
                        bomset.InputStyle = InputStyle.直接;
                    }
                }
                
                list.Add(bomset);
            }
            return list;
        }



        //更新BomSet
        public static void SyncBomSet()
        {
            //实际要同步的Bom和用料
            List<long?> needInsertBomSetID = new List<long?>();
            //判断哪些Bom需要更新
            List<long?> needUpdateBomSetID = new List<long?>();

            // Asks the server for the BomSet_ID and RowVersion of every set it holds; the local
            // versions are read next for comparison.
            var strProc = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetBomSetRowVersion";

            var rpcObjs = RpcFacade.Call<List<RpcObject>>(strProc);

            var oldVersions = GetBomSetRowVersion();

            // An empty server list wipes every local set through Delete(), whose returned error is
            // not checked here. A non-empty server list with no local sets marks every server set
            // for insert.
            if (rpcObjs.Count > 0)
            {
                if (oldVersions == null || oldVersions.Count() <= 0)
                {
                    rpcObjs.ForEach(x => needInsertBomSetID.Add(x.Get<long>("BomSet_ID")));
                }
                else
                {
                    // A set present on both sides with a different RowVersion is marked for
                    // update, and a set missing locally is marked for insert. Sets with matching
                    // versions are left alone.
                    foreach (var rpc in rpcObjs)
                    {
                        var bomSet_ID = rpc.Get<long>("BomSet_ID");
                        var temp = oldVersions.Where(x => x.BomSet_ID == bomSet_ID);
                        if (temp != null
                            && temp.Count() > 0
                            && temp.FirstOrDefault().RowVersion != rpc.Get<int>("RowVersion"))
                        {
                            needUpdateBomSetID.Add(bomSet_ID);
                        }
                        else if (temp == null|| temp.Count()<=0)
                        {
                            needInsertBomSetID.Add(bomSet_ID);
                        }
                    }
                    // Local sets the server no longer lists are deleted right away, each in its
                    // own transaction. The first failure throws and stops the sync.
                    foreach (var oldVersion in oldVersions)
                    {

                        if (!rpcObjs.Any(x => x.Get<long>("BomSet_ID") == oldVersion.BomSet_ID))
                        {
                            var delResult = Delete(oldVersion.BomSet_ID);
                            if (!string.IsNullOrEmpty(delResult))
                            {
                                throw new ApplicationException(delResult);
                            }
                        }
                    }

                    
                }

            }
            else
            {
                Delete();
            }

            //需要更新更改过的Bomset
            if (needUpdateBomSetID.Count() > 0)
            {
                // A changed set is deleted and then re-inserted in full, because Insert only adds
                // rows. The delete commits in its own transaction before the new rows are fetched.
                foreach (var item in needUpdateBomSetID)
                {
                    var delResult = Delete(item.Value);
                    if (!string.IsNullOrEmpty(delResult))
                    {
                        throw new ApplicationException(delResult);
                    }
                    needInsertBomSetID.Add(item);
                }
            }

            if (needInsertBomSetID.Count > 0)
            {
                // The same ID array goes to three procedures, which return the set headers, their
                // detail rows and their apply rows.
                var strProc3 = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetBomSet";
                var rpcObjs2 = RpcFacade.Call<List<RpcObject>>(strProc3, needInsertBomSetID.ToArray());

                var strProc2 = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetBomSetDetail";
                var rpcObjs3 = RpcFacade.Call<List<RpcObject>>(strProc2, needInsertBomSetID.ToArray());

                var strProc4 = "/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetBomSetApplyDetail";
                var rpcObjs4 = RpcFacade.Call<List<RpcObject>>(strProc4, needInsertBomSetID.ToArray());

                var bomSet = new List<BomSet>();
                var bomSet_Details = new List<BomSet_Detail>();
                var bomSet_ApplyDetails = new List<BomSet_ApplyDetail>();
                if(rpcObjs2.Count() > 0)
                {
                    foreach(var roc in rpcObjs2)
                    {
                        var r = roc;
                        var bomset = new BomSet();
                        bomset.BomSet_ID = r.Get<long>("BomSet_ID");
                        bomset.Date = r.Get<DateTime?>("Date");
                        bomset.Number = r.Get<decimal?>("Number");
                        bomset.RowVersion = r.Get<int>("RowVersion");
                        bomSet.Add(bomset);
                    }
                }
                if(rpcObjs3.Count() > 0)
                {
                    foreach(var roc in rpcObjs3)
                    {
                        var r = roc;
                        var bomset = new BomSet_Detail();
                        bomset.BomSet_ID = r.Get<long>("BomSet_ID");
                        bomset.BomSet_Detail_ID = r.Get<long>("BomSet_Detail_ID");
                        bomset.Goods_ID = r.Get<long?>("Goods_ID");
                        bomset.Number = r.Get<decimal?>("Number");
                        // The server sends InputStyle as its name, while Insert stores the integer
                        // value and the readers above map 1 and 2 back. Any other name leaves it
                        // null.
                        var inputstyle = r.Get<string>("InputStyle");
                        if(!string.IsNullOrEmpty(inputstyle))
                        {
                            if (inputstyle == "料包")
                            {
                                bomset.InputStyle = InputStyle.料包;
                            }
                            else if (inputstyle == "直接")
                            {
                                bomset.InputStyle = InputStyle.直接;
                            }
                        }
                        
                        bomset.UnitPrecent = r.Get<decimal?>("UnitPrecent");
                        bomset.FixedNumber = r.Get<decimal?>("FixedNumber");
                        bomSet_Details.Add(bomset);
                    }
                }
                if(rpcObjs4.Count() > 0)
                {
                    foreach(var roc in rpcObjs4)
                    {
                        var r = roc;
                        var bomset = new BomSet_ApplyDetail();
                        bomset.BomSet_ID = r.Get<long>("BomSet_ID");
                        bomset.BomSet_Detail_ID = r.Get<long>("BomSet_Detail_ID");
                        bomset.Goods_ID = r.Get<long?>("Goods_ID");
                        bomSet_ApplyDetails.Add(bomset);
                    }
                }
                
                // All new and changed sets are written in a single transaction, so a row that
                // fails with an error rolls back the whole batch.
                Insert(bomSet, bomSet_Details, bomSet_ApplyDetails);
            }

        }

    }
}
