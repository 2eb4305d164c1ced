/*
 * Declares the three columns of a shift table: a user ID, a shift ID and a shift name of up to 100
 * characters. All three are NOT NULL, and the table name is supplied by the caller.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    /// <summary>
    /// 生产班次
    /// </summary>
    public class CreateProductShift : CreateBaseTable
    {
        public CreateProductShift(string tableName)
            : base(tableName)
        {

        }
        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo
            {
                FieldName = "WpfUser_ID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "ProductShift_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = true,
            });
           
            // base.AddFields is called only after the three columns are registered, so any base
            // columns come after them.
            base.AddFields(cth);
        }

    }
}
