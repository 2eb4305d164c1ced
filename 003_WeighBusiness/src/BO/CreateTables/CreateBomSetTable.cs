/*
 * Defines a four-column table under a caller-supplied name: a required integer identifier, a
 * timestamp, a decimal quantity and an integer row version. It then passes the helper on to the
 * base class.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateBomSetTable:CreateBaseTable
    {
        public CreateBomSetTable(string tableName):base(tableName)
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
            // Only BomSet_ID is marked not null; the date, number and row version rely on the
            // FieldInfo default for nullability.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BomSet_Date",
                FieldType = FBType.Timestamp
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Number",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer,
            });
            base.AddFields(cth);
        }
    }
}
