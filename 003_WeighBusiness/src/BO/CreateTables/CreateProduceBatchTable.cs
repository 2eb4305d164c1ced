/*
 * Declares the column list for the production batch table. Detail_ID, BatchNumber, BomSet_Name,
 * Goods_MainUnit, ProduceCount and Goods_Name are required. The bill, BOM set, routing, accounting
 * unit and domain IDs, the row version, the input date and the two extra quantities are optional.
 * The base class's fields are added after all of these.
 */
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
            cth.AddField(new FieldInfo { FieldName = "BillID", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Detail_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BatchNumber", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BomSet_Name", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Goods_MainUnit", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            // ProduceCount and the two quantities at the end use DECIMAL(18, 6): 18 digits in
            // total with 6 after the point. So 123.456789 fits, but a seventh decimal place does
            // not.
            cth.AddField(new FieldInfo { FieldName = "ProduceCount", FieldType = FBType.Decimal, FieldTypeParams = "(18, 6)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Goods_Name", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "BomSet_ID", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Routing_ID", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "AccountingUnit_ID", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "Domain_ID", FieldType = FBType.Integer, IsNotNull = false });
            // RowVersion is a nullable integer here, unlike the required integer CreateEntityTable
            // adds, because this class derives straight from CreateBaseTable.
            cth.AddField(new FieldInfo { FieldName = "RowVersion", FieldType = FBType.Integer, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "InputDate", FieldType = FBType.Timestamp, IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "MaterialNumber", FieldType = FBType.Decimal, FieldTypeParams = "(18, 6)", IsNotNull = false });
            cth.AddField(new FieldInfo { FieldName = "MainNumber", FieldType = FBType.Decimal, FieldTypeParams = "(18, 6)", IsNotNull = false });
            base.AddFields(cth);
        }
    }
}
