/*
 * Defines the weigh table's columns. IsChecked, CreateDateTime and Car_ID are required; CarNumber,
 * Number, HeadWeight and Remote_Weigh_ID are optional.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateWeighTable : CreateEntityTable
    {
        public CreateWeighTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "IsChecked", FieldType = FBType.Boolean, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "CreateDateTime", FieldType = FBType.Timestamp, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Car_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "CarNumber", FieldType = FBType.Integer });
            cth.AddField(new FieldInfo { FieldName = "Number", FieldType = FBType.Integer });
            cth.AddField(new FieldInfo { FieldName = "HeadWeight", FieldType = FBType.Decimal, FieldTypeParams = "(18, 6)" });
            cth.AddField(new FieldInfo { FieldName = "Remote_Weigh_ID", FieldType = FBType.Integer});
            // The base call reaches CreateEntityTable, which adds the required integer RowVersion
            // and then CreateBaseTable's fields. The resulting order is these seven columns, then
            // RowVersion, then the base ones.
            base.AddFields(cth);
        }
    }
}
