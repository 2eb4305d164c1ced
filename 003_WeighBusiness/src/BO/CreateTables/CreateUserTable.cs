/*
 * Lists the columns of the ERP user table. Name, password, ERP ID, domain-manager flag and URL
 * path are required, IsAdmin may be null, and the base class's columns follow.
 */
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
            // The user name is limited to 10 characters, much shorter than the 100 used for the
            // password and URL path, so a longer ERP name will not fit.
            cth.AddField(new FieldInfo { FieldName = "ERP_User_Name", FieldType = FBType.Varchar, FieldTypeParams = "(10)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "ERP_User_Password", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "ERP_User_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "IsDomainManager", FieldType = FBType.Boolean, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "UrlPath", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "IsAdmin", FieldType = FBType.Boolean, IsNotNull = false});

            base.AddFields(cth);
        }
    }
}
