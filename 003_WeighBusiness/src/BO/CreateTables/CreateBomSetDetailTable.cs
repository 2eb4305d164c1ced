/*
 * Lays out a seven-column table under a caller-given name: two not-null integer keys, an integer
 * goods reference, an integer input style and three decimal quantities. AddFields registers them
 * in order on the helper and then calls the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateBomSetDetailTable:CreateBaseTable
    {
        public CreateBomSetDetailTable(string tableName):base(tableName)
        {
        
        }
        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BomSet_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BomSet_Detail_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // Number, UnitPrecent and FixedNumber all use (18, 6), meaning 18 digits in total with
            // 6 after the point, so the whole part can have at most twelve digits.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Number",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
            // Goods_ID and InputStyle do not set IsNotNull, so they take whatever default
            // FieldInfo carries.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "InputStyle",
                FieldType = FBType.Integer,
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "UnitPrecent",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "FixedNumber",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
            // This is called last, so any fields the base class adds come after the seven declared
            // above.
            base.AddFields(cth);
        }
    }
}
