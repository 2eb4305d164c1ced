/*
 * Defines the columns of the car table: a required Car_Number and a required Car_Weight, both
 * VARCHAR(100), followed by whatever CreateBaseTable.AddFields adds after them.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateCarTable : CreateBaseTable
    {
        public CreateCarTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "Car_Number", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Car_Weight", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            base.AddFields(cth);
        }
    }
}
