/*
 * Declares ERP_ID, Name, Weight and RowVersion columns for a table whose name the caller provides,
 * then calls the base AddFields. This is the same layout as the dish and little-car tables.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreatePoleTable : CreateBaseTable
    {
        public CreatePoleTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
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
            // Weight uses precision 18 and scale 6, so it holds at most twelve digits before the
            // point; for example, 35.5 is stored as 35.500000.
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
