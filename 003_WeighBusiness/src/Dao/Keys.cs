using WeighBusiness.Utils;

namespace WeighBusiness.Dao
{
    /// <summary>
    /// 表名
    /// </summary>
    public static class Keys
    {
        public const string Table_ProductTeam = TableNames.生产班组;
        public const string Table_ProductTeamOutDetail = TableNames.生产班组产出明细;
    }
}
