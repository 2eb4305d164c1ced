/*
 * Tests the local weighing business layer on a database reset and seeded by the constructor. Weigh
 * stores a weight record and the plan line's new finished amount in one SqlHelperEx transaction,
 * and then commits or rolls back. Later reads go through ProductPlanBL and WeightInfoBL to show
 * that the record and the amount always move together. Further facts cover catalog selection,
 * batch date ranges, settings round trips, users, small carts and batch number info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BL;
using WeighBusiness.BO;
using WeighBusiness.BO.CreateTables;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;
using Xunit;

namespace ClientTests
{
    public class WeighBusinessTests
    {
        /// <summary>
        /// Ids shared by the seed data and the helpers below.
        /// </summary>
        const long TeamId = 1, PlanId = 7, DetailId = 1001, GoodsId = 501;

        public WeighBusinessTests()
        {
            LocalDatabase.Reset();
            var today = DateTime.Today;
            ProductPlanBL.Insert(
                new List<ProductPlan> { new ProductPlan { ProductPlan_ID = PlanId, PlanDate = today, RowVersion = 1 } },
                new List<ButcherDetail>
                {
                    new ButcherDetail { ProductPlan_ID = PlanId, DetailID = DetailId, Goods_Code = "G501", Goods_Name = "牛腱", Goods_Spec = "5kg", Goods_MainUnit = "kg", Goods_ID = GoodsId, PlanNumber = 20, Department_Name = "分割", Remark = "" },
                    new ButcherDetail { ProductPlan_ID = PlanId, DetailID = 1003, Goods_Code = "G601", Goods_Name = "牛骨", Goods_Spec = "", Goods_MainUnit = "kg", Goods_ID = 601, PlanNumber = 50, Department_Name = "分割", Remark = "" },
                },
                new List<ProductBatch>
                {
                    new ProductBatch { Batch_ID = 301, Batch = "B-today", BillDate = today, RowVersion = 1, ProductPlan_ID = PlanId },
                    new ProductBatch { Batch_ID = 302, Batch = "B-old", BillDate = today.AddDays(-3), RowVersion = 1, ProductPlan_ID = PlanId },
                });
            ProductTeamBL.Insert(
                new List<ProductTeam> { new ProductTeam { ProductTeam_ID = TeamId, Name = "一班", ProduceType = "分割", Employee_ID = 100, RowVersion = 1 } },
                new List<ProductTeamOutDetail> { new ProductTeamOutDetail { ProductTeam_ID = TeamId, Goods_ID = GoodsId, DetailID = 71 } });
        }

        /// <summary>
        /// Net weight is weight minus tare, with a null tare counted as 0 (12.5 − 0.5 = 12). The
        /// line's FinishNum, with null taken as 0, is read before the transaction opens. The sum
        /// and the record are then written together, so a rollback undoes both.
        /// </summary>
        static WeightInfo Weigh(decimal weight, decimal? tare, bool commit = true)
        {
            var line = ProductPlanBL.GetButcherDetails(DateTime.Today, DateTime.Today, TeamId).Single(x => x.DetailID == DetailId);
            var info = new WeightInfo { Goods_ID = GoodsId, Goods_Name = "牛腱", Goods_Spec = "5kg", Weight = weight, SubWeight = tare, CreateTime = DateTime.Now, ButcDetailID = DetailId };
            info.NetWeight = info.Weight - (info.SubWeight ?? 0);
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                ProductPlanBL.UpdateButcherDetailFinishNum((line.FinishNum ?? 0) + info.NetWeight, DetailId, GoodsId, sqlHelper);
                WeightInfoBL.Insert(info, sqlHelper);
                if (commit) sqlHelper.Commit(); else sqlHelper.Rollback();
            }
            return info;
        }

        static decimal? FinishNum()
        {
            return ProductPlanBL.GetButcherDetails(DateTime.Today, DateTime.Today, TeamId).Single().FinishNum;
        }

        [Fact]
        public void WeighingSavesRecordAndPlanFinishedAmountTogether()
        {
            Weigh(12.5m, 0.5m);
            Weigh(3m, null);

            var records = WeightInfoBL.GetWeightInfos(false);
            // Records come newest first: 3 and then 12, numbered 2 and 1. The finished amount is
            // 12 + 3 = 15.
            Assert.Equal(new[] { 3m, 12m }, records.Select(x => x.NetWeight.Value));
            Assert.Equal(new[] { 2, 1 }, records.Select(x => x.Number));
            Assert.Equal(0.5m, records[1].SubWeight);
            Assert.Equal(DetailId, records[0].ButcDetailID);
            Assert.Equal(15m, FinishNum());
        }

        [Fact]
        public void RollbackLeavesNeitherRecordNorFinishedAmount()
        {
            Weigh(4m, null, commit: false);
            Assert.Empty(WeightInfoBL.GetWeightInfos(false));
            // After the rollback the finished amount reads back as 0 and not null.
            Assert.Equal(0m, FinishNum());
        }

        [Fact]
        public void DeletedRecordTakesItsAmountOffAndOutputIdHidesRecords()
        {
            var kept = Weigh(10m, null);
            var deleted = Weigh(2m, null);
            var records = WeightInfoBL.GetWeightInfos(false);
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                // records[0] is the newest record, the 2. Its net weight, or its gross weight when
                // there is no net, is taken off in the same transaction: 12 − 2 = 10.
                WeightInfoBL.DeleteByID(records[0].ID, sqlHelper);
                ProductPlanBL.UpdateButcherDetailFinishNum(FinishNum() - (records[0].NetWeight ?? records[0].Weight), DetailId, GoodsId, sqlHelper);
                sqlHelper.Commit();
            }
            Assert.Equal(10m, FinishNum());
            Assert.Single(WeightInfoBL.GetWeightInfos(false));

            // Stamping an output id moves the kept record from the false list to the true list.
            WeightInfoBL.UpdateOutputId(new[] { records[1].ID }, 55);
            Assert.Empty(WeightInfoBL.GetWeightInfos(false));
            Assert.Single(WeightInfoBL.GetWeightInfos(true));
        }

        [Fact]
        public void TickedGoodsAreTheOnlySelectedOnes()
        {
            ProductCatalogBL.Insert(
                new List<ProductCatalog> { new ProductCatalog { ProductCatalog_ID = 1, Name = "分割产品", RowVersion = 1 } },
                new List<ProductCatalog_Detail>
                {
                    new ProductCatalog_Detail { ProductCatalog_ID = 1, CatalogDetail_ID = 11, Goods_ID = 501, Goods_Name = "牛腱", Goods_Spec = "5kg", UnitConvertDirection = "双向转换", MainUnitRatio = 5, SecondUnitRatio = 1 },
                    new ProductCatalog_Detail { ProductCatalog_ID = 1, CatalogDetail_ID = 12, Goods_ID = 502, Goods_Name = "牛腩", Goods_Spec = "" },
                });
            var all = ProductCatalogBL.GetProductCatalogDetails();
            Assert.Equal(2, all.Count);
            // New catalog details start unticked.
            Assert.All(all, x => Assert.False(x.IsSelected));

            all.First(x => x.Goods_ID == 501).IsSelected = true;
            // Only the ticked details are passed, and afterwards the selected query returns just
            // 501 with its unit conversion fields intact.
            ProductCatalogBL.UpdateProductCatalogDetails(all.Where(x => x.IsSelected));

            var selected = ProductCatalogBL.GetProductCatalogDetails(isSelected: true);
            var goods = Assert.Single(selected);
            Assert.Equal(501, goods.Goods_ID);
            Assert.True(goods.IsSelected);
            Assert.Equal("双向转换", goods.UnitConvertDirection);
            Assert.Equal(5m, goods.MainUnitRatio);
        }

        [Fact]
        public void BatchesFollowTheDateRangeAndFinishedLinesLeaveThePlan()
        {
            var today = DateTime.Today;
            // With true, both batches return in spite of the date range. Sorting by length fixes
            // the order, since "B-today" has 7 characters and "B-old" has 5.
            Assert.Equal(new[] { "B-today", "B-old" }, ProductPlanBL.GetProductBatch(today, today, true).Select(x => x.Batch).OrderByDescending(x => x.Length));
            Assert.Equal(new[] { "B-today" }, ProductPlanBL.GetProductBatch(today, today, false).Select(x => x.Batch));
            // With false the date filter applies: today's range gives only today's batch, and the
            // three-to-four-days-back pair gives only the older one.
            Assert.Equal(new[] { "B-old" }, ProductPlanBL.GetProductBatch(today.AddDays(-3), today.AddDays(-4), false).Select(x => x.Batch));

            Assert.Single(ProductPlanBL.GetButcherDetails(today, today, TeamId));
            ProductPlanBL.UpdateButcherDetailFinish(DetailId);
            Assert.Empty(ProductPlanBL.GetButcherDetails(today, today, TeamId));
        }

        [Fact]
        public void StoredValuesReadBackAsTheyWereSaved()
        {
            var settings = new SettingData { RecentUserID = 2, RecentUserName = "张三", Setting = new Dictionary<string, string> { { "1", "Server=a;Key=b" } } };
            // The round trip keeps a value that contains ';' and '='.
            Assert.Equal("Server=a;Key=b", settings.ToSetting().ToSettingData().Setting["1"]);

            Assert.True(UserBL.Save(new User { ERP_User_Name = "1001", ERP_User_Password = "p", ERP_User_ID = 5, UrlPath = "u", IsAdmin = true }));
            Assert.True(Assert.Single(LocalQueryUtil.GetAllLocalUsers()).IsAdmin);

            string error;
            // The table is created by name, and the row is inserted with no weight, so GetWeight
            // returns null.
            Assert.True(new CreateLittleCarTable("LittleCar").Create(out error), error);
            Assert.True(SqlHelperEx.DoExecuteNonQuery("insert into LittleCar(ERP_ID, Name, RowVersion) values(1, '小车', 1)"));
            Assert.Null(LittleCarBL.GetWeight("小车"));
        }

        [Fact]
        public void BatchInfoWithoutRoutingIsDeleted()
        {
            string error;
            // The table is created by name first; the insert and the delete of the same info leave
            // no rows.
            Assert.True(new CreateBatchNumberInfoTable("BatchNumInfo").Create(out error), error);
            var info = new BatchNumberInfo { BatchNumber_ID = 1, ProductShift_ID = 2, ProductLink = "3" };
            Assert.True(BatchNumberInfoBL.Insert(info));
            Assert.True(BatchNumberInfoBL.Delete(info));
            Assert.Equal(0, SqlHelperEx.DoQuery("select ID from BatchNumInfo").Rows.Count);
        }
    }
}
