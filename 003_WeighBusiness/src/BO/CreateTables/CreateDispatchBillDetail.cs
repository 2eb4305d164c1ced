/*
 * Sets out four integer columns for a table named by the caller: a shift ID, a Detail_ID, a batch
 * number ID and a RowVersion. It then defers to the base AddFields.
 */
using FireBirdUtil.SqlHelpers;
using FireBirdUtil.DataTypes;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateDispatchBillDetail : CreateBaseTable
    {
        public CreateDispatchBillDetail(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Detail_ID and RowVersion are not null, while ProductShift_ID and BatchNumber_ID are
            // explicitly nullable.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer,
                IsNotNull=false
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Detail_ID",
                FieldType = FBType.Integer,
                IsNotNull=true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "BatchNumber_ID",
                FieldType = FBType.Integer,
                IsNotNull=false
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer,
                IsNotNull=true
            });

            base.AddFields(cth);
        }
    }
}
