using WeighBusiness.Utils;

namespace WeighBusiness.Dao
{
    public static class ProductPlanDAO
    {
        public const string TABLE_NAME = TableNames.生产计划;
    }

    public static class ButcherDetailDAO
    {
        public const string TABLE_NAME = TableNames.生产计划分割明细;
    }

    public static class ProductBatchDAO
    {
        public const string TABLE_NAME = TableNames.生产计划生产批次;
    }

    public static class ButcherFiniNumDAO
    {
        public const string TABLE_NAME = TableNames.生产计划分割明细完工数量;
    }

    public static class ProductTeamOutDetailDAO
    {
        public const string TABLE_NAME = TableNames.生产班组产出明细;
    }

    public static class ProductTeamDAO
    {
        public const string TABLE_NAME = TableNames.生产班组;
    }
}
