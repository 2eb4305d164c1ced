/*
 * Declares three columns for a table named by the caller: two required integer keys and an
 * optional goods reference, added before the base class's own fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateBomSetApplyDetailTable:CreateBaseTable
    {
        public CreateBomSetApplyDetailTable(string tableName):base(tableName)
        {
        }
        
        public override void AddFields(CreateTableHelper cth)
        {
            // BomSet_ID and BomSet_Detail_ID are both not null, so an insert must supply both,
            // while Goods_ID alone may be null.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BomSet_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BomSet_Detail_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });

            base.AddFields(cth);
        }
    }
}
