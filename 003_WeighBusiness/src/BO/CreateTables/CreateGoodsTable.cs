/*
 * Defines a three-column table under the caller's name: an integer Goods_ID, a Boolean
 * AllowDisplay flag and an integer RowVersion, followed by the base class's fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateGoodsTable : CreateBaseTable
    {
        public CreateGoodsTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // None of the three columns sets IsNotNull, so even Goods_ID takes the FieldInfo
            // default for nullability.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "AllowDisplay",
                FieldType = FBType.Boolean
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
