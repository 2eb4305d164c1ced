/*
 * Defines the detail columns of a table named by the caller: a not-null ProduceIntake_ID plus an
 * optional goods ID, Number, Times and ProductDate. AddFields registers these five fields in order
 * and then calls the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceIntakeDetailTable : CreateBaseTable
    {
        public CreateProduceIntakeDetailTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // ProduceIntake_ID is the only required column; the other four set IsNotNull to false
            // and may be left empty.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProduceIntake_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Number",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)",
                IsNotNull = false
            });
            // Times, like Number, is a decimal with precision 18 and scale 6, so a value such as
            // 0.5 is stored as 0.500000.
            cth.AddField(new FieldInfo()
            {
                FieldName = "Times",
                FieldType =FBType.Decimal,
                FieldTypeParams = "(18, 6)",
                IsNotNull=false
            });
            //加工日期
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductDate",
                FieldType = FBType.Timestamp,
                IsNotNull = false
            });

            base.AddFields(cth);
        }
    }
}
