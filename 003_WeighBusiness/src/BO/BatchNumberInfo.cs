/*
 * Plain record for a batch number, mapped to table BatchNumInfo. It holds nullable links to a
 * batch, a routing, a production shift and output goods, along with the production-stage text and
 * the specification quantity. Because every link is nullable, an unset one reads as null rather
 * than 0.
 */
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 批号信息
    /// </summary>
    public class BatchNumberInfo : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "BatchNumInfo"; }
        }

        /// <summary>
        /// Kept separately from the ID that Base provides.
        /// </summary>
        private long? batchNumber_ID;
        public long? BatchNumber_ID
        {
            get { return batchNumber_ID; }
            set { batchNumber_ID = value; }
        }

        private long? routing_ID;
        public long? Routing_ID
        {
            get { return routing_ID; }
            set { routing_ID = value; }
        }

        private long? productShift_ID;
        public long? ProductShift_ID
        {
            get { return productShift_ID; }
            set { productShift_ID = value; }
        }

        private string productLink;
        /// <summary>
        /// 生产环节
        /// </summary>
        public string ProductLink
        {
            get { return productLink; }
            set { productLink = value; }
        }

        private long? outGoods_ID;
        public long? OutGoods_ID
        {
            get { return outGoods_ID; }
            set { outGoods_ID = value; }
        }

        /// <summary>
        /// Nullable, so an unknown quantity stays distinguishable from zero.
        /// </summary>
        private decimal? outGoodsNum;
        /// <summary>
        /// 规格数量
        /// </summary>
        public decimal? OutGoodsNum
        {
            get { return outGoodsNum; }
            set { outGoodsNum = value; }
        }

        #endregion
    }
}
