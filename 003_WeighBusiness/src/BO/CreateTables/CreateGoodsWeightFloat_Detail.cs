/*
 * Declares the columns of a table of per-goods weight entries. Each row is keyed by three non-null
 * BigInt IDs and carries two optional decimal weights. The table name comes from the caller
 * through the constructor, and AddFields passes the columns to the CreateTableHelper before
 * calling the base class.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
namespace WeighBusiness.BO.CreateTables
{
    /// <summary>
    /// 剩余间隔定重比表
    /// </summary>
    public class CreateGoodsWeightFloat_Detail : CreateBaseTable
    {
        public CreateGoodsWeightFloat_Detail(string tableName)
            : base(tableName)
        {

        }
        /// <summary>
        /// Columns are added in the order written, and base.AddFields runs last, so any columns the
        /// base class adds follow these five.
        /// </summary>
        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo
            {
                FieldName = "GoodsWeightFloat_ID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });

            cth.AddField(new FieldInfo
            {
                FieldName = "Goods_ID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });

            cth.AddField(new FieldInfo
            {
                FieldName = "DetailID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });

            // In SQL terms, Decimal with "(18,6)" gives precision 18 and scale 6: six decimal
            // places and up to twelve integer digits, e.g. 123456789012.123456.
            cth.AddField(new FieldInfo
            {
                FieldName = "StandardWeight",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false,
            });

            // Both weight columns allow null, matching the decimal? properties on
            // GoodsWeightFloat_Detail.
            cth.AddField(new FieldInfo
            {
                FieldName = "UpWeight",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false,
            });
            base.AddFields(cth);
        }

    }
}
