/*
 * Central list of table names: the local database path, short local table codes, and ERP table
 * names. Queries elsewhere refer to these constants so each table is spelled in one place. 数据库 is
 * a static readonly field, so the configuration value is read once when the class is first used,
 * and a changed setting takes effect only after a restart. When the DatabasePath key is absent,
 * the built-in path is used.
 */
namespace WeighBusiness.Utils
{
    public static class  TableNames
    {
        #region 功能表
        /// <summary>
        /// Database location passed to SqlHelperEx and SqlUtilBase, so every local query and
        /// existence check uses this path. The appSettings key DatabasePath names it on the machine
        /// the program runs on.
        /// </summary>
        public static readonly string 数据库 = System.Configuration.ConfigurationManager.AppSettings["DatabasePath"] ?? @"C:\CowOutputClient\Datas";

        /// <summary>
        /// Local tables use short codes. These names go straight into SQL text without quoting.
        /// </summary>
        public const string 称重表 = "T_W";
        public const string 称重清单表 = "T_W_D";
        public const string 车辆表 = "T_C";
        public const string 会计单位表 = "T_A";
        public const string 用户表 = "T_U";
        public const string 配置表 = "T_S";
        /// <summary>
        /// The synchronization log table that SynchronousLogQueryUtil queries by bill type and
        /// terminal bill ID.
        /// </summary>
        public const string 同步日志 = "T_SL";
        #endregion 功能表

        #region ERP表
        /// <summary>
        /// ERP table names, kept apart from the local codes above.
        /// </summary>
        public const string ERP员工 = "WpfUser";
        public const string 工艺产出明细 = "OutDetail";
        public const string 工艺投入明细 = "InputDetail";
        public const string 称重记录 = "WeightInfo";
        public const string 投料单 = "ProduceIntake";
        public const string 投料单明细 = "Intake_Detail";
        public const string 产出单 = "ProduceOutput";
        public const string 产出单明细 = "Output_Detail";
        public const string 小推车 = "LittleCar";
        public const string 盘 = "Dish";
        public const string 杆 = "Pole";
        public const string 班组配置 = "PSInfo";
        public const string BOM设置 = "BomSet";
        public const string BOM清单 = "BSDetail";
        public const string BOM产品清单 = "BSApplyDetail";
        public const string 批次信息 = "BatchNumInfo";
        public const string 已审核派工明细 = "DispatchDetail";
        public const string 已完毕路线 = "FishRoad";
        public const string 存货 = "Goods";
        public const string 未完成生产批次 = "UnFinishBatch";
        public const string 生产计划 = "ProductPlan";
        public const string 生产计划分割明细 = "ButcherDetail";
        public const string 生产计划生产批次 = "ProductBatch";
        public const string 客户端产品分类 = "ProductCatalog";
        public const string 客户端产品分类明细 = "Catalog_Detail";
        public const string 生产班组 = "ProductTeam";
        public const string 生产班组产出明细 = "ProductTeamOutDetail";
        public const string 客户端产品分类配制存货 = "SelectedGoods";
        public const string 生产计划分割明细完工数量 = "ButcherFiniNum";
        public const string 存货称重浮动配置 = "GoodsWeightFloat";
        public const string 存货称重浮动配置明细 = "WeightFloatDetail";
        #endregion ERP表
    }
}
