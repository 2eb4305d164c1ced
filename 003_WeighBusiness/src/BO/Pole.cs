/*
 * Holds one pole record in the "Pole" table with an ERP ID, name, weight and row version, and
 * implements INameWeight like Dish and LittleCar. Unlike them, it publishes its table and column
 * names as constants.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 秤杆
    /// </summary>
    public class Pole : Base, INameWeight
    {
        #region  属性定义
        private long? _ERP_ID;
        private string _Name;
        /// <summary>
        /// Weight is decimal?, so a pole read without a weight gives null rather than 0.
        /// </summary>
        private decimal? _Weight;
        private int? _RowVersion;
        #endregion

        /// <summary>
        /// Each cFN_ constant is the nameof of the matching property, so cFN_Weight is "Weight" and
        /// follows any rename. TableName returns cTableName, so instance and static use both give
        /// "Pole".
        /// </summary>
        public const string cTableName = "Pole";
        public const string cFN_ERP_ID = nameof(ERP_ID);
        public const string cFN_Name = nameof(Name);
        public const string cFN_Weight = nameof(Weight);
        public const string cFN_RowVersion = nameof(RowVersion);

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return cTableName; }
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
