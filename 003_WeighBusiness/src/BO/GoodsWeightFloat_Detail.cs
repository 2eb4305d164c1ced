/*
 * Holds one detail entry of the weight-float data, stored in "WeightFloatDetail". It ties a
 * GoodsWeightFloat_ID and a Goods_ID to a DetailID, with an optional standard weight and upper
 * limit.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 间隔定重比详细表
    /// </summary>
    public class GoodsWeightFloat_Detail : Base
    {
        #region  属性定义
        /// <summary>
        /// The three IDs are non-nullable longs that default to 0, while both weights are nullable,
        /// matching the NOT NULL and nullable columns declared by CreateGoodsWeightFloat_Detail.
        /// </summary>
        private long _GoodsWeightFloat_ID;
        private long _Goods_ID;
        private long _DetailID;
        private decimal? _StandardWeight;
        private decimal? _UpWeight;
        #endregion

        /// <summary>
        /// The table name differs from the class name. Each cFN_ constant comes from nameof, so it
        /// equals the property name exactly; e.g. cFN_UpWeight is "UpWeight", the same text as the
        /// column CreateGoodsWeightFloat_Detail declares.
        /// </summary>
        public const string cTableName = "WeightFloatDetail";
        public const string cFN_GoodsWeightFloat_ID = nameof(GoodsWeightFloat_ID);
        public const string cFN_Goods_ID = nameof(Goods_ID);
        public const string cFN_DetailID = nameof(DetailID);
        public const string cFN_StandardWeight = nameof(StandardWeight);
        public const string cFN_UpWeight = nameof(UpWeight);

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

        public long Goods_ID
        {
            get { return this._Goods_ID; }
            set { this._Goods_ID = value; }
        }

        public long DetailID
        {
            get { return this._DetailID; }
            set { this._DetailID = value; }
        }

        /// <summary>
        /// Null means no standard weight was given, which is distinct from a weight of zero.
        /// </summary>
        public decimal? StandardWeight
        {
            get { return this._StandardWeight; }
            set { this._StandardWeight = value; }
        }
        /// <summary>
        /// 上限
        /// </summary>
        public decimal? UpWeight
        {
            get { return this._UpWeight; }
            set { this._UpWeight = value; }
        }
    }
}
