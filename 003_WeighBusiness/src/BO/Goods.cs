/*
 * Carries a goods row stored in "Goods": its ID, whether the weighing side may display it, and a
 * row version.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 商品
    /// </summary>
    public class Goods : Base
    {
         #region  属性定义
        private long _Goods_ID;
        /// <summary>
        /// All three fields are non-nullable, so a new Goods starts with Goods_ID 0, AllowDisplay
        /// false and RowVersion 0 until they are populated.
        /// </summary>
        private bool _AllowDisplay;
        private int _RowVersion;
        #endregion

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "Goods"; }
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        public long Goods_ID
        {
            get { return this._Goods_ID; }
            set { this._Goods_ID = value; }
        }

        /// <summary>
        /// 是否允许称重端显示
        /// </summary>
        public bool AllowDisplay
        {
            get { return this._AllowDisplay; }
            set { this._AllowDisplay = value; }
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
