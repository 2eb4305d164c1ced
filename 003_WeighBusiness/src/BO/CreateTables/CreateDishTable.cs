/*
 * Declares a table under a caller-given name with an integer ERP_ID, a 100-character Name, a
 * Weight decimal and an integer RowVersion. It then lets the base class add its fields. This is
 * the same layout as the pole and little-car tables.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateDishTable : CreateBaseTable
    {
        public CreateDishTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // None of the fields here sets IsNotNull, so the nullability of all four comes from
            // the FieldInfo default.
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
            // Weight is a decimal with precision 18 and scale 6, so it stores six digits after the
            // point.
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
