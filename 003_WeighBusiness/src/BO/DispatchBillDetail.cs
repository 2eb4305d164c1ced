/*
 * Holds one dispatch detail row with shift, detail and batch IDs and a row version. TableName maps
 * it to "DispatchDetail", which cannot be inferred from the class name.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 调拨单明细表
    /// </summary>
    public class DispatchBillDetail : Base
    {
        private long? _ProductShift_ID;
        /// <summary>
        /// Detail_ID and RowVersion are non-nullable and read 0 until assigned, while the shift and
        /// batch IDs read null, so an unset shift ID is null but an unset Detail_ID is 0.
        /// </summary>
        private long _Detail_ID;
        private long? _BatchNumber_ID;
        private int _RowVersion;
        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "DispatchDetail"; }
        }

        /// <summary>
        /// 产品班次
        /// </summary>
        public long? ProductShift_ID
        {
            get { return this._ProductShift_ID; }
            set { this._ProductShift_ID = value; }
        }

        /// <summary>
        /// Detail_ID
        /// </summary>
        public long Detail_ID
        {
            get { return this._Detail_ID; }
            set { this._Detail_ID = value; }
        }

        /// <summary>
        /// 批次号
        /// </summary>
        public long? BatchNumber_ID
        {
            get { return this._BatchNumber_ID; }
            set { this._BatchNumber_ID = value; }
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
