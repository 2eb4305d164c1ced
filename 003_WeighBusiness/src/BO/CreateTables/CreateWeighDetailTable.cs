/*
 * Columns for weighing readings: a required integer Local_Weigh_ID, a required DECIMAL(18, 6)
 * Weight and a required WeighTime timestamp, followed by CreateBaseTable's fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateWeighDetailTable : CreateBaseTable
    {
        public CreateWeighDetailTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "Local_Weigh_ID", FieldType = FBType.Integer, IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "Weight", FieldType = FBType.Decimal, FieldTypeParams = "(18, 6)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "WeighTime", FieldType = FBType.Timestamp, IsNotNull = true });
            base.AddFields(cth);
        }
    }
}
