/*
 * Declares a table named by the caller with a not-null integer GoodsWeightFloat_ID and an integer
 * RowVersion, then calls the base AddFields so that its fields follow.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateGoodsWeightFloat:CreateBaseTable
    {
        public CreateGoodsWeightFloat(string tableName) : base(tableName) { }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo
            {
                FieldName = "GoodsWeightFloat_ID",
                FieldType = FBType.Integer, 
                IsNotNull =true
            });

            cth.AddField(new FieldInfo
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer,
            });
            base.AddFields(cth);
        }
    }
}
