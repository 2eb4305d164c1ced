/*
 * Declares the header columns for a table named by the caller. These are the accounting unit,
 * department, employee, batch, routing, shift and domain IDs, a creation timestamp, a text
 * ProductLink, an IsSend flag, and an optional outgoing goods ID with its quantity. AddFields
 * registers these twelve fields in that order and finally calls the base AddFields. The first ten
 * columns match the output table's layout, which stops at IsSend.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceIntakeTable : CreateBaseTable
    {
        public CreateProduceIntakeTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // The first ten columns are all not null, so a row cannot be inserted until every ID,
            // the creation time, ProductLink and IsSend are known.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "AccountingUnit_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Department_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Employee_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "CreateTime",
                FieldType = FBType.Timestamp,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "BatchNumber_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // ProductLink is Varchar(100) here, whereas the batch-number info table declares its
            // ProductLink column as Integer.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductLink",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Routing_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            //厂区ID
            cth.AddField(new FieldInfo()
            {
                FieldName = "Domain_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // IsSend is a not-null Boolean, so each row must state true or false explicitly.
            cth.AddField(new FieldInfo()
            {
                FieldName = "IsSend",
                FieldType = FBType.Boolean,
                IsNotNull = true
            });
            // OutGoods_ID and OutGoodsNum are the only nullable columns in this table, so a row
            // may have no outgoing goods at all.
            cth.AddField(new FieldInfo()
            {
                FieldName = "OutGoods_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "OutGoodsNum",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)",
                IsNotNull = false
            });
            base.AddFields(cth);
        }
    }
}
