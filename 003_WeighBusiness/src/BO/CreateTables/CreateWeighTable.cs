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
            cth.AddField(new FieldInfo { FieldName = "IsChecked", FieldType = FBType.BOOLEAN, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "CreateDateTime", FieldType = FBType.TIMESTAMP, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Car_ID", FieldType = FBType.INTEGER, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "CarNumber", FieldType = FBType.INTEGER });
            cth.AddField(new FieldInfo { FieldName = "Number", FieldType = FBType.INTEGER });
            cth.AddField(new FieldInfo { FieldName = "HeadWeight", FieldType = FBType.DECIMAL, FieldTypeParams = "(18, 6)" });
            cth.AddField(new FieldInfo { FieldName = "Remote_Weigh_ID", FieldType = FBType.INTEGER});
            base.AddFields(cth);
        }
    }
}
