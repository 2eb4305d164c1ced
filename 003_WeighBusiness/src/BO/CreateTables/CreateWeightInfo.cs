/*
 * Defines the twelve columns of a weighing record table: gross, sub and net weights, a second
 * number, a creation timestamp, goods identity and description, batch, a send flag and two
 * optional links. Only Weight, CreateTime, Goods_ID and IsSend are NOT NULL, so a row can be
 * stored once a reading, its time and its goods are known.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    /// <summary>
    /// 称重信息表
    /// </summary>
    public class CreateWeightInfo : CreateBaseTable
    {
        public CreateWeightInfo(string tableName)
            : base(tableName)
        {

        }
        /// <summary>
        /// The four decimal columns share the "(18,6)" shape: six decimal places and up to twelve
        /// integer digits, so 25.5 is held as 25.500000.
        /// </summary>
        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo
            {
                FieldName = "Weight",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = true,
            });
            // SubWeight and NetWeight allow null, so inserts may leave them unset; nothing here
            // derives one from the other.
            cth.AddField(new FieldInfo
            {
                FieldName = "SubWeight",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "NetWeight",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "SecondNum",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18,6)",
                IsNotNull = false,
            });

            cth.AddField(new FieldInfo
            {
                FieldName = "CreateTime",
                FieldType = FBType.Timestamp,
                IsNotNull = true,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "Goods_ID",
                FieldType = FBType.BigInt,
                IsNotNull = true,
            });
            // Goods_Name, Goods_Spec and ProductBatch are optional and limited to 100 characters
            // each, unlike the required Goods_ID.
            cth.AddField(new FieldInfo
            {
                FieldName = "Goods_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "Goods_Spec",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "ProductBatch",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false,
            });
            // IsSend is a non-null Boolean, so every insert must supply true or false.
            cth.AddField(new FieldInfo
            {
                FieldName = "IsSend",
                FieldType = FBType.Boolean,
                IsNotNull = true,
            });
            // Output_ID and ButcDetailID are nullable BigInt columns, and these declarations place
            // no constraint linking them to other tables.
            cth.AddField(new FieldInfo
            {
                FieldName = "Output_ID",
                FieldType = FBType.BigInt,
                IsNotNull = false,
            });
            cth.AddField(new FieldInfo
            {
                FieldName = "ButcDetailID",
                FieldType = FBType.BigInt,
                IsNotNull = false,
            });
            // base.AddFields comes after all twelve columns, so base columns, if any, come last.
            base.AddFields(cth);
        }

    }
}
