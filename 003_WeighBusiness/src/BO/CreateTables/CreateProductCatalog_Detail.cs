/*
 * Lays out detail rows for a table named by the caller. Each row ties a ProductCatalog_ID and a
 * CatalogDetail_ID to a goods ID and name, with an optional unit conversion direction, main and
 * second unit ratios, and a goods spec. AddFields registers the eight fields in that order and
 * then calls the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductCatalog_Detail:CreateBaseTable
    {
        public CreateProductCatalog_Detail(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // The first four columns are not null, while the last four explicitly allow null, so a
            // row can exist without any unit data.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductCatalog_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "CatalogDetail_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // UnitConvertDirection is stored as text of up to 100 characters, not as a number.
            cth.AddField(new FieldInfo()
            {
                FieldName = "UnitConvertDirection",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });
            // MainUnitRatio and SecondUnitRatio use (18,6), giving six decimal places; for
            // example, a ratio of 0.25 is stored as 0.250000.
            cth.AddField(new FieldInfo()
            {
                FieldName = "MainUnitRatio",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "SecondUnitRatio",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_Spec",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });
            base.AddFields(cth);
        }
    }
}
