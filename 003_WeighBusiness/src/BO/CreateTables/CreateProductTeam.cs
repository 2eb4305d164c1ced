/*
 * Defines a five-column table under a caller-given name: an integer ProductTeam_ID, two
 * 100-character text columns (Name and ProduceType), an Employee_ID and a RowVersion. It then
 * passes the helper to the base class.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductTeam:CreateBaseTable
    {
        public CreateProductTeam(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // No column sets IsNotNull, so even ProductTeam_ID takes the FieldInfo default for
            // nullability.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductTeam_ID",
                FieldType = FBType.Integer
            });          
            cth.AddField(new FieldInfo()
            {
                FieldName="Name",
                FieldType= FBType.Varchar,
                FieldTypeParams="(100)"
            });
            // ProduceType is held as text of up to 100 characters, not as an integer code.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProduceType",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FieldInfo()
            {
                FieldName="Employee_ID",
                FieldType= FBType.Integer
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer
            });
            base.AddFields(cth);
        }
    }
}
