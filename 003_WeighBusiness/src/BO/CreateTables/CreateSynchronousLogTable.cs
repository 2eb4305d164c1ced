/*
 * Columns for the synchronization log table: a required small-integer BillTypeID, required
 * TerminalBillID and RemoteBillID, and a message of up to 2000 characters, followed by the base
 * class's fields. With no access modifier, the class is internal to its assembly.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    class CreateSynchronousLogTable : CreateBaseTable
    {
        public CreateSynchronousLogTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "BillTypeID", FieldType = FBType.SmallInt, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "TerminalBillID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "RemoteBillID", FieldType = FBType.Integer, IsNotNull = true });
            // IsNotNull is not set here, so this column gets whatever FieldInfo's default for that
            // flag is.
            cth.AddField(new FieldInfo { FieldName = "SynchronousMessage", FieldType = FBType.Varchar, FieldTypeParams = "(2000)"});

            base.AddFields(cth);
        }
    }
}
