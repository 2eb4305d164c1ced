/*
 * Describes a seven-column table named by the caller: integer shift, store and goods-in-store IDs,
 * a RowVersion, and three 100-character text columns named TareSet, BillSet and WindowSet.
 * AddFields registers them in the order written and then calls the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreatePSInfoTable : CreateBaseTable
    {
        public CreatePSInfoTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // No column here sets IsNotNull, so all seven take the FieldInfo default for
            // nullability.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer
            });
            // TareSet, BillSet and WindowSet are each a single Varchar(100) column, so all the
            // text stored in one of them must fit within 100 characters.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo
            {
                FieldName="TareSet",
                FieldType= FBType.Varchar,
                FieldTypeParams="(100)"
            });
            cth.AddField(new FieldInfo()
            {
                FieldName="Store_ID",
                FieldType= FBType.Integer
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer
            });
            //打印票据集合
            cth.AddField(new FieldInfo()
            {
                FieldName="BillSet",
                FieldType= FBType.Varchar,
                FieldTypeParams="(100)"
            });
            //打印窗口集合
            cth.AddField(new FieldInfo()
            {
                FieldName="WindowSet",
                FieldType= FBType.Varchar,
                FieldTypeParams="(100)"
            });
            //打印的物品库存对应
            cth.AddField(new FieldInfo()
            {
                FieldName="GoodsInStore_ID",
                FieldType=FBType.Integer
            });
          
            base.AddFields(cth);
        }
    }
}
