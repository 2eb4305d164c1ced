/*
 * Holds one dish record mapped to the "Dish" table, with an ERP ID, name, weight and row version.
 * It implements INameWeight, as do LittleCar and Pole, which have the same four properties.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 菜
    /// </summary>
    public class Dish : Base, INameWeight
    {

        /// <summary>
        /// Every field can be null (Name because it is a string), so a new Dish has no ID, weight
        /// or version until they are set. Readers of Weight must handle null.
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
            // The table name is a literal here rather than a constant, unlike Pole's cTableName.
            get { return "Dish"; }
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
