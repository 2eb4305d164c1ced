/*
 * Defines a three-column table under a caller-given name with a ProductCatalog_ID, a RowVersion
 * and a Name, then lets the base class add its fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductCatalog:CreateBaseTable
    {
        public CreateProductCatalog(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // All three columns are not null, and Name must fit within 100 characters.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductCatalog_ID",
                FieldType = FBType.Integer,
                IsNotNull=true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType =FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true
            });
            base.AddFields(cth);
        }
    }
}
