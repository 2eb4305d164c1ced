using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateUserTable : CreateBaseTable
    {
        public CreateUserTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "ERP_User_Name", FieldType = FBType.NVARCHAR, FieldTypeParams = "(10)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "ERP_User_Password", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "ERP_User_ID", FieldType = FBType.INTEGER, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "IsDomainManager", FieldType = FBType.BOOLEAN, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "UrlPath", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "IsAdmin", FieldType = FBType.BOOLEAN, IsNotNull = false});

            base.AddFields(cth);
        }
    }
}
