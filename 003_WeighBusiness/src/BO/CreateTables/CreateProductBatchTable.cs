/*
 * Declares a five-column table named by the caller: a not-null integer Batch_ID, a 100-character
 * Batch text, a BillDate timestamp, a RowVersion and a ProductPlan_ID. It then calls the base
 * AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductBatchTable : CreateBaseTable
    {
        public CreateProductBatchTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Batch_ID, Batch, BillDate and ProductPlan_ID are not null; RowVersion is the only
            // column that does not set IsNotNull.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Batch_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Batch",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BillDate",
                FieldType = FBType.Timestamp,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer,
            });
            // ProductPlan_ID is added after RowVersion, so it is the last column this method
            // declares before the base class adds its own.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductPlan_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });

            base.AddFields(cth);
        }
    }
}
