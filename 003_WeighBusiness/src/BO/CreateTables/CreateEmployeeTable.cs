/*
 * Builds the column list for the employee table named at construction. WpfUser_ID (integer),
 * Employee_Code and WpfUser_Name (VARCHAR(100)) are required, while department, employee ID, admin
 * flag and row version may be null. The base AddFields runs last, so its columns follow these.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateEmployeeTable : CreateBaseTable
    {
        public CreateEmployeeTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "WpfUser_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Employee_Code", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "WpfUser_Name", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Department_ID", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Employee_ID", FieldType = FBType.Integer, IsNotNull = false });
            // IsAdmin is an integer column here, whereas CreateUserTable declares its IsAdmin as a
            // boolean.
            cth.AddField(new FieldInfo { FieldName = "IsAdmin", FieldType = FBType.Integer, IsNotNull = false });
            // RowVersion is text here, matching the string RowVersion property on WpfUser, while
            // CreateEntityTable stores RowVersion as an integer.
            cth.AddField(new FieldInfo { FieldName = "RowVersion", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = false });
            base.AddFields(cth);
        }
    }
}
