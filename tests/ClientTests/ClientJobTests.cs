/*
 * Runs the client's jobs through its business-layer calls, in the order its windows make them. It
 * logs in against an ErpStandIn, syncs ERP data into the local database, reads today's plan grid,
 * and then sends an output bill or finishes a plan line over RPC. UserBL.CurrentUser is static
 * state that LogIn sets and PlanGrid reads, so LogIn must come first in every test. Each
 * ErpStandIn lives inside a using block and is disposed when the test's calls are done. LocalState
 * flattens the synced tables into one string, so a whole sync can be checked with a single
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using Newtonsoft.Json.Linq;
using Update.Utils;
using WeighBusiness.BL;
using WeighBusiness.BO;
using Xunit;

namespace ClientTests
{
    /// <summary>
    /// The client's jobs, through the business calls its windows make, in their order, against the
    /// ERP stand-in and a fresh local database.
    /// </summary>
    public class ClientJobTests
    {
        /// <summary>
        /// Path prefix for the butcher-management RPC methods; CreateOutput and FinishButcherDetail
        /// are appended to it.
        /// </summary>
        const string Rpcs = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/";

        public ClientJobTests()
        {
            // xUnit builds a new instance for every fact, so this reset runs before each test and
            // no test sees rows left by another.
            LocalDatabase.Reset();
        }

        /// <summary>MainWindow.btnLogin_Click_1: Login, SyncWpfUser, LoadByCode.</summary>
        static WpfUser LogIn(string name, string password, out string error)
        {
            // The RPC client is set up before Login. On a failed login the method returns null at
            // once, without any sync, so no local user row is written.
            LoginUtil.InitRpc();
            if (!LoginUtil.Login(name, password, out error))
                return null;
            // The user list is synced before the lookup by code; the wrong-password test shows
            // LoadByCode finds nothing when no sync ran.
            WpfUserBL.SyncWpfUser();
            var wpfUser = WpfUserBL.LoadByCode(name);
            // CurrentUser carries the WpfUser_ID, and PlanGrid loads the same row back through
            // WpfUserBL.Load.
            UserBL.CurrentUser = new User { ERP_User_ID = wpfUser.WpfUser_ID, ERP_User_Name = name };
            return wpfUser;
        }

        /// <summary>OperateWindow.SyncData_Click_1.</summary>
        static void Sync()
        {
            // The sync test calls this twice and expects identical local state, so repeating these
            // five syncs must not duplicate rows.
            WpfUserBL.SyncWpfUser();
            ProductCatalogBL.SyncProductCatalog();
            ProductPlanBL.SyncProductPlan();
            ProductTeamBL.SyncProductTeam();
            GoodsWeightFloatBL.SyncGoodsWeightFloat();
        }

        /// <summary>OperateWindow.Window_Loaded_1 and BindGridProductPlan for today.</summary>
        static List<ButcherDetailData> PlanGrid(out ProductTeam team)
        {
            // Depends on UserBL.CurrentUser from LogIn. The team is found through the operator's
            // Employee_ID, and the grid covers today only because start and end are both
            // DateTime.Today.
            var wpfUser = WpfUserBL.Load(UserBL.CurrentUser.ERP_User_ID);
            team = ProductTeamBL.GetProductTeam(wpfUser.Employee_ID);
            return ProductPlanBL.GetButcherDetails(DateTime.Today, DateTime.Today, team.ProductTeam_ID);
        }

        /// <summary>
        /// Sections are joined by ';', items by ',' and fields by '/'. The last section asks for
        /// the standard weights of goods 501 and 502. A goods with no row yields null, which
        /// string.Join writes as nothing, so the expected text ends in "5," (501 has 5, 502 has
        /// none).
        /// </summary>
        static string LocalState()
        {
            return string.Join(";",
                string.Join(",", WpfUserBL.GetAllLocalWpfUserRowVersion().Select(x => x.WpfUser_ID + "/" + x.RowVersion).OrderBy(x => x)),
                string.Join(",", ProductCatalogBL.GetProductCatalogs().Select(x => x.ProductCatalog_ID + "/" + x.Name).OrderBy(x => x)),
                string.Join(",", ProductCatalogBL.GetProductCatalogDetails().Select(x => x.ProductCatalog_ID + "/" + x.Goods_ID + "/" + x.Goods_Name + "/" + x.UnitConvertDirection).OrderBy(x => x)),
                string.Join(",", ProductPlanBL.GetProductPlanRowVersion().Select(x => x.ProductPlan_ID + "/" + x.RowVersion)),
                string.Join(",", ProductPlanBL.GetProductBatch(DateTime.Today, DateTime.Today, false).Select(x => x.Batch_ID + "/" + x.Batch)),
                string.Join(",", ProductTeamBL.GetProductTeamRowVersion().Select(x => x.ProductTeam_ID + "/" + x.RowVersion).OrderBy(x => x)),
                string.Join(",", new long[] { 501, 502 }.Select(g => GoodsWeightFloatBL.GetGoodsWeightFloatData(g)?.StandardWeight)));
        }

        [Fact]
        public void LogInFindsTheOperatorAndWrongPasswordGivesNone()
        {
            using (new ErpStandIn())
            {
                string error;
                // A wrong password yields a null user and the server's error text. No local row
                // exists for the code either, because sync never ran.
                Assert.Null(LogIn("1001", "bad", out error));
                Assert.Equal("用户名或密码错误", error);
                Assert.Null(WpfUserBL.LoadByCode("1001"));

                var wpfUser = LogIn("1001", "123", out error);
                Assert.Equal("张三", wpfUser.WpfUser_Name);
                Assert.Equal(100, wpfUser.Employee_ID);
                // Confirms that CurrentUser's ERP_User_ID loads back the same WpfUser row that
                // LogIn returned.
                Assert.Equal(wpfUser.WpfUser_ID, WpfUserBL.Load(UserBL.CurrentUser.ERP_User_ID).WpfUser_ID);
            }
        }

        [Fact]
        public void SyncFillsTheLocalTablesAndReplacesAChangedCatalog()
        {
            // Expected state: three users at row version 1; two catalogs; three catalog details,
            // of which only 501 has a unit conversion; one plan; today's batch 301; two teams; and
            // the standard weights.
            string error, expected =
                "1/1,2/1,3/1;1/分割产品,2/副产品;1/501/牛腱/双向转换,1/502/牛腩/,2/601/牛骨/;1/1;301/P20261215-01;1/1,2/1;5,";
            using (new ErpStandIn())
            {
                LogIn("1001", "123", out error);
                Sync();
                Assert.Equal(expected, LocalState());
                // A second sync against unchanged data must leave exactly the same state.
                Sync();
                Assert.Equal(expected, LocalState());
            }

            // The local database is not reset between the two using blocks. The first catalog gets
            // RowVersion 2, a new name and a new name for its second detail, and the result is
            // written to a temp file for a second ErpStandIn.
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
            var catalog = seed["catalogs"][0];
            catalog["RowVersion"] = 2;
            catalog["Name"] = "分割精品";
            catalog["Details"][1]["Goods_Name"] = "精修牛腩";
            var changedSeed = Path.Combine(Path.GetTempPath(), "seed-changed.json");
            File.WriteAllText(changedSeed, seed.ToString());
            using (new ErpStandIn(changedSeed))
            {
                LogIn("1001", "123", out error);
                Sync();
                // Only the two changed substrings differ from the first state. The raised
                // RowVersion makes sync replace the catalog and its details, while every other
                // table stays as it was.
                Assert.Equal(expected.Replace("1/分割产品", "1/分割精品").Replace("1/502/牛腩/", "1/502/精修牛腩/"), LocalState());
            }
        }

        [Fact]
        public void OperatorSeesTeamBatchesAndTheTeamsPlanLines()
        {
            using (new ErpStandIn())
            {
                string error;
                LogIn("1001", "123", out error);
                Sync();
                ProductTeam team;
                var lines = PlanGrid(out team);
                Assert.Equal("分割一班", team.Name);
                // With true as the last argument, batches are read without the today-only filter;
                // the team still has just the one batch.
                Assert.Equal(new[] { "P20261215-01" }, ProductPlanBL.GetProductBatch(DateTime.Today, DateTime.Today, true).Select(x => x.Batch));
                // The team's lines are 1001 and 1002, and 1001 is planned at 20.
                Assert.Equal(new long[] { 1001, 1002 }, lines.Select(x => x.DetailID).OrderBy(x => x));
                Assert.Equal(20m, lines.Single(x => x.DetailID == 1001).PlanNumber);
            }
        }

        [Fact]
        public void OutputBillTakesTheRecordsAndFinishesReachedLines()
        {
            using (new ErpStandIn())
            {
                string error;
                var wpfUser = LogIn("1001", "123", out error);
                Sync();
                ProductTeam team;
                var lines = PlanGrid(out team);
                foreach (var net in new[] { 12m, 8m })
                    WeightInfoBL.Insert(new WeightInfo { Goods_ID = 501, Goods_Name = "牛腱", Weight = net, NetWeight = net, CreateTime = DateTime.Now, ButcDetailID = 1001 });
                WeightInfoBL.Insert(new WeightInfo { Goods_ID = 502, Goods_Name = "牛腩", Weight = 5m, NetWeight = 5m, CreateTime = DateTime.Now, ButcDetailID = 1002 });
                var selecteds = WeightInfoBL.GetWeightInfos(false);

                // OperateWindow.CreateOutPut_Click_1
                var batch = ProductPlanBL.GetProductBatch(DateTime.Today, DateTime.Today, false).First();
                var received = new RpcObject("/MainSystem/B3CowButcherManage/BO/Output");
                received.Set<long?>("AccountingUnit_ID", 1);
                received.Set<long?>("Department_ID", wpfUser.Department_ID);
                received.Set<long?>("Domain_ID", 1);
                // A null Employee_ID is sent as 0.
                received.Set<long?>("Employee_ID", wpfUser.Employee_ID == null ? 0 : wpfUser.Employee_ID);
                received.Set<long?>("ProductBatch_ID", batch.Batch_ID);
                received.Set<string>("Product_Batch", batch.Batch);
                received.Set<DateTime?>("Date", DateTime.Now);
                var details = new ManyList("/MainSystem/B3CowButcherManage/BO/Output_Detail");
                foreach (var w in selecteds)
                {
                    var detail = new RpcObject("/MainSystem/B3CowButcherManage/BO/Output_Detail");
                    detail.Set<long?>("Goods_ID", w.Goods_ID);
                    detail.Set<decimal?>("Number", w.NetWeight);
                    detail.Set<long?>("ButcDetailID", w.ButcDetailID);
                    details.Add(detail);
                }
                received.Set<ManyList>("Details", details);
                // The server gets the bill and the team id. It returns the new output id first,
                // followed by the ids of lines it finished: here [1, 1001], because 1002 at 5 did
                // not reach its plan.
                var list = RpcFacade.Call<List<long?>>(Rpcs + "CreateOutput", received, team.ProductTeam_ID);

                Assert.Equal(new long?[] { 1, 1001 }, list);
                // Stamping the output id moves all three records out of GetWeightInfos(false). The
                // loop starts at 1 to skip that id, marks each finished line locally and removes
                // it from the in-memory grid.
                WeightInfoBL.UpdateOutputId(selecteds.Select(x => x.ID).ToArray(), list[0].Value);
                for (int i = 1; i < list.Count; i++)
                {
                    ProductPlanBL.UpdateButcherDetailFinish(list[i].Value);
                    // First() throws if the server returns a line id that is not in the grid.
                    lines.Remove(lines.Where(x => x.DetailID == list[i].Value).First());
                }

                Assert.Empty(WeightInfoBL.GetWeightInfos(false));
                Assert.Equal(3, WeightInfoBL.GetWeightInfos(true).Count);
                // The reloaded grid and the in-memory list must agree once the bill is done.
                Assert.Equal(new long[] { 1002 }, PlanGrid(out team).Select(x => x.DetailID));
                Assert.Equal(new long[] { 1002 }, lines.Select(x => x.DetailID));
            }
        }

        [Fact]
        public void FinishingAPlanLineOnceClosesIt()
        {
            using (new ErpStandIn())
            {
                string error;
                LogIn("1001", "123", out error);
                Sync();
                ProductTeam team;
                var plan = PlanGrid(out team).Single(x => x.DetailID == 1002);

                // OperateWindow.Button_Click_1, twice
                foreach (var expected in new[] { 1, 0 })
                {
                    // The server reports how many lines it changed: 1 on the first call and 0 once
                    // the line is already finished. The local finish runs only on 1, and either
                    // way the grid keeps only 1001.
                    int effectnum = RpcFacade.Call<int>(Rpcs + "FinishButcherDetail", plan.DetailID);
                    Assert.Equal(expected, effectnum);
                    if (effectnum == 1)
                        ProductPlanBL.UpdateButcherDetailFinish(plan.DetailID);
                    Assert.Equal(new long[] { 1001 }, PlanGrid(out team).Select(x => x.DetailID));
                }
            }
        }
    }
}
