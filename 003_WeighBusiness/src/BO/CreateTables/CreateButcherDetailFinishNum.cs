/*
 * Declares a three-column table, named by the caller, that pairs a DetailID and a Goods_ID, both
 * not null, with a FinishNumber decimal. AddFields adds these columns and then runs the base
 * AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateButcherDetailFinishNum:CreateBaseTable
    {
        public CreateButcherDetailFinishNum(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "DetailID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // FinishNumber does not set IsNotNull and uses precision 18 with scale 6.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "FinishNumber",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
           
            base.AddFields(cth);
        }
    }
}
