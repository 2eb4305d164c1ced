/*
 * Defines the columns of the accounting unit table: a required integer AccountingUnit_ID and a
 * required AccountingUnit_Name of up to 100 characters. The base AddFields call comes last, so
 * whatever CreateBaseTable adds follows these two.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateAccountingUnitTable : CreateBaseTable
    {
        public CreateAccountingUnitTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "AccountingUnit_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "AccountingUnit_Name", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            base.AddFields(cth);
        }
    }
}
