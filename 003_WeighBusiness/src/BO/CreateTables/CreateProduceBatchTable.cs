using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceBatchTable : CreateBaseTable
    {
        public CreateProduceBatchTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "BillID", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Detail_ID", FieldType = FBType.INTEGER, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BatchNumber", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BomSet_Name", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Goods_MainUnit", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "ProduceCount", FieldType = FBType.DECIMAL, FieldTypeParams = "(18, 6)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Goods_Name", FieldType = FBType.NVARCHAR, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BomSet_ID", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Routing_ID", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "AccountingUnit_ID", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Domain_ID", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "RowVersion", FieldType = FBType.INTEGER, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "InputDate", FieldType = FBType.TIMESTAMP, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "MaterialNumber", FieldType = FBType.DECIMAL, FieldTypeParams = "(18, 6)", IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "MainNumber", FieldType = FBType.DECIMAL, FieldTypeParams = "(18, 6)", IsNotNull = false });
            base.AddFields(cth);
        }
    }
}
