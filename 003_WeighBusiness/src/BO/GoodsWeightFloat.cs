/*
 * Holds the header of the weight-float data, an ID and a row version, stored in
 * "GoodsWeightFloat".
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 剩余间隔定重比表
    /// </summary>
    public class GoodsWeightFloat : Base
    {
        #region  属性定义
        private long _GoodsWeightFloat_ID;
        private int _RowVersion;
        #endregion

        /// <summary>
        /// These constants let other code name the table and columns without an instance. Because
        /// they use nameof, they stay in step if a property is renamed, and TableName returns
        /// cTableName, so both give the same string.
        /// </summary>
        public const string cTableName = "GoodsWeightFloat";
        public const string cFN_GoodsWeightFloat_ID = nameof(GoodsWeightFloat_ID);
        public const string cFN_RowVersion = nameof(RowVersion);

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return cTableName; }
        }

        public long GoodsWeightFloat_ID
        {
            get { return this._GoodsWeightFloat_ID; }
            set { this._GoodsWeightFloat_ID = value; }
        }

        /// <summary>
        /// 行版本
        /// </summary>
        public int RowVersion
        {
            get { return this._RowVersion; }
            set { this._RowVersion = value; }
        }
    }

}
