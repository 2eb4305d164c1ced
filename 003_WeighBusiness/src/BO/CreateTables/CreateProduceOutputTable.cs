/*
 * Declares the header columns of a table named by the caller. These are the accounting unit,
 * department, employee, batch, routing, shift and domain IDs, a creation timestamp, a
 * 100-character ProductLink and an IsSend flag. Every one of these columns is marked not null.
 * AddFields adds the ten fields in order and then calls the base AddFields, so the base class's
 * fields come last.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceOutputTable : CreateBaseTable
    {
        public CreateProduceOutputTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Because every column here is not null, an insert must supply all ten values,
            // including the IsSend flag.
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
            // ProductLink is text of up to 100 characters, unlike the integer ProductLink of the
            // batch-number info table.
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
            // The intake table opens with these same ten columns in the same order and then adds
            // its outgoing goods columns after IsSend.
            cth.AddField(new FieldInfo()
            {
                FieldName = "IsSend",
                FieldType = FBType.Boolean,
                IsNotNull = true
            });
            base.AddFields(cth);
        }
    }
}
