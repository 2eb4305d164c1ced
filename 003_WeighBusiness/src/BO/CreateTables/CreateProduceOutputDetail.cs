/*
 * Defines a detail table named by the caller with a required ProduceOutput_ID, an optional
 * Goods_ID and an optional MainNumber decimal, then runs the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceOutputDetail : CreateBaseTable
    {
        public CreateProduceOutputDetail(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProduceOutput_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            // MainNumber is a decimal with precision 18 and scale 6, so it keeps six places after
            // the point; for example, 12.3 is stored as 12.300000.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "MainNumber",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)",
                IsNotNull = false
            });

            base.AddFields(cth);
        }
    }
}
