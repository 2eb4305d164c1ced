/*
 * Declares a two-column table under the caller's name that pairs a ProductCatalog_ID with a
 * Goods_ID, both not-null integers, before the base AddFields runs.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateSelectedProductCatalogGoods : CreateBaseTable
    {
        public CreateSelectedProductCatalogGoods(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductCatalog_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
         
            // This is called after the two columns are added, so whatever the base class adds is
            // registered after them.
            base.AddFields(cth);
        }
    }
}
