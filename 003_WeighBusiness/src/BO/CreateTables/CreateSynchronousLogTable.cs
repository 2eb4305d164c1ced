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
            cth.AddField(new FieldInfo { FieldName = "BillTypeID", FieldType = FBType.SMALLINT, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "TerminalBillID", FieldType = FBType.INTEGER, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "RemoteBillID", FieldType = FBType.INTEGER, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "SynchronousMessage", FieldType = FBType.NVARCHAR, FieldTypeParams = "(2000)"});

            base.AddFields(cth);
        }
    }
}
