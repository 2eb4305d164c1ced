/*
 * Plain data holders for a mix plan, its detail lines and its material-requisition lines, mapped
 * to tables BomSet, BSDetail and BSApplyDetail. Each class extends Base for the table name and row
 * ID and keeps its own keys beside that ID: BomSet_ID appears in all three, and BomSet_Detail_ID
 * in both line types. BomSet keeps its own int RowVersion because it derives from Base rather than
 * Entity. The classes hold no behaviour; they only store and return values.
 */
using System;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 配比方案
    /// </summary>
    public class BomSet : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "BomSet"; }
        }

        private long bomSet_ID;
        public long BomSet_ID
        {
            get { return bomSet_ID; }
            set { bomSet_ID = value; }
        }

        private DateTime? date;
        public DateTime? Date
        {
            get { return date; }
            set { date = value; }
        }

        private decimal? number;
        public decimal? Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Declared here because BomSet derives from Base directly and so gets no RowVersion from
        /// Entity.
        /// </summary>
        private int rowVersion;
        public int RowVersion
        {
            get { return rowVersion; }
            set { rowVersion = value; }
        }

        #endregion
    }

    /// <summary>
    /// 配比方案明细
    /// </summary>
    public class BomSet_Detail : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "BSDetail"; }
        }

        private long bomSet_ID;
        public long BomSet_ID
        {
            get { return bomSet_ID; }
            set { bomSet_ID = value; }
        }

        /// <summary>
        /// Separate from the ID inherited from Base; BomSet_ApplyDetail carries a field with the
        /// same name.
        /// </summary>
        private long bomSet_Detail_ID;
        public long BomSet_Detail_ID
        {
            get { return bomSet_Detail_ID; }
            set { bomSet_Detail_ID = value; }
        }

        private decimal? number;
        public decimal? Number
        {
            get { return number; }
            set { number = value; }
        }

        private long? goods_ID;
        public long? Goods_ID
        {
            get { return goods_ID; }
            set { goods_ID = value; }
        }

        /// <summary>
        /// Nullable enum, so a line whose input style was never set reads as null.
        /// </summary>
        private InputStyle? inputStyle;
        public InputStyle? InputStyle
        {
            get { return inputStyle; }
            set { inputStyle = value; }
        }

        /// <summary>
        /// The ratio amount and the fixed amount below are stored side by side, both nullable.
        /// Nothing in this class picks one over the other or keeps them mutually exclusive.
        /// </summary>
        private decimal? unitPrecent;
        /// <summary>
        /// 配比用量（自动）
        /// </summary>
        public decimal? UnitPrecent
        {
            get { return unitPrecent; }
            set { unitPrecent = value; }
        }

        private decimal? fixedNumber;
        /// <summary>
        /// 固定用量（固定）
        /// </summary>
        public decimal? FixedNumber
        {
            get { return fixedNumber; }
            set { fixedNumber = value; }
        }

        #endregion
    }

    /// <summary>
    /// 配比 - 领料明细
    /// </summary>
    public class BomSet_ApplyDetail : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "BSApplyDetail"; }
        }

        private long bomSet_ID;
        public long BomSet_ID
        {
            get { return bomSet_ID; }
            set { bomSet_ID = value; }
        }

        private long bomSet_Detail_ID;
        public long BomSet_Detail_ID
        {
            get { return bomSet_Detail_ID; }
            set { bomSet_Detail_ID = value; }
        }

        private long? goods_ID;
        public long? Goods_ID
        {
            get { return goods_ID; }
            set { goods_ID = value; }
        }

        #endregion
    }
}
