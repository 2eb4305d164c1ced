namespace WeighBusiness.Utils.SqlUtils
{
    /// <summary>
    /// SQL常量
    /// </summary>
    public static class DBCnst
    {
        /// <summary>
        /// SQL中的空值
        /// </summary>
        public const string strSQL_NULL = "null";
    }
}
