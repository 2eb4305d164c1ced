/*
 * Lays out the same four columns as the dish and pole tables (ERP_ID, Name, Weight and RowVersion)
 * under a caller-given table name, then hands the helper to the base class.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateLittleCarTable : CreateBaseTable
    {
        public CreateLittleCarTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // All four fields leave IsNotNull at the FieldInfo default. Name is limited to 100
            // characters, and Weight to 18 digits with 6 decimals.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ERP_ID",
                FieldType = FBType.Integer,
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Weight",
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
