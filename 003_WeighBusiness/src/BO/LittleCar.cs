/*
 * Holds one cart record stored in "LittleCar". It has the same ERP ID, name, weight and row
 * version shape as Dish and Pole, and implements INameWeight as they do.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 小车
    /// </summary>
    public class LittleCar : Base, INameWeight
    {
        /// <summary>
        /// All fields start as null, including RowVersion, which is int? here, whereas Goods and
        /// GoodsWeightFloat use a plain int.
        /// </summary>
        private long? _ERP_ID;
        private string _Name;
        private decimal? _Weight;
        private int? _RowVersion;

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            // The table name is a literal string, not a constant like Pole's cTableName.
            get { return "LittleCar"; }
        }

        /// <summary>
        /// ERP ID
        /// </summary>
        public long? ERP_ID
        {
            get { return this._ERP_ID; }
            set { this._ERP_ID = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public decimal? Weight
        {
            get { return this._Weight; }
            set { this._Weight = value; }
        }

        /// <summary>
        /// 行版本
        /// </summary>
        public int? RowVersion
        {
            get { return this._RowVersion; }
            set { this._RowVersion = value; }
        }
    }
}
