/*
 * Declares the columns of a batch table: a batch string, a LegType string and a BigInt State.
 * Every column is NOT NULL, so each row must carry all three values.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    /// <summary>
    /// -- 获取批次
    /// </summary>
    public class CreateUnfinishedBatch : CreateBaseTable
    {
        public CreateUnfinishedBatch(string tableName)
            : base(tableName)
        {

        }
        public override void AddFields(CreateTableHelper cth)
        {
            // Both text columns are Varchar(100), so values longer than 100 characters do not fit.
            cth.AddField(new FieldInfo
            {
                FieldName = "ProductBatch",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true,
            });

            cth.AddField(new FieldInfo
            {
                FieldName = "LegType",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true,
            });


            cth.AddField(new FieldInfo
            {
                FieldName = "State",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });

            // Any columns from the base class are appended after State because this call comes
            // last.
            base.AddFields(cth);
        }
    }
}
