/*
 * Describes the columns of a table whose name comes from the caller by registering six field
 * definitions on a CreateTableHelper. The constructor passes the name straight to CreateBaseTable.
 * AddFields then adds batch, routing, shift, link and goods columns and finishes by calling the
 * base AddFields, so any fields the base class registers come after these.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateBatchNumberInfoTable : CreateBaseTable
    {
        public CreateBatchNumberInfoTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Every column here sets IsNotNull to false, so each of the six may be left null in a
            // row.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BatchNumber_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Routing_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductLink",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "OutGoods_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            // Precision 18 and scale 6 allow up to twelve digits before the point and six after;
            // for example, 1234.5 is stored as 1234.500000.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "OutGoodsNum",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false
            });

            base.AddFields(cth);
        }
    }
}
