/*
 * Builds the column list for a table named by the caller, holding detail rows keyed by
 * ProductPlan_ID and DetailID. Besides the goods ID, each row stores the goods code, name, spec
 * and main unit as text, along with a planned quantity, a finish flag, a department name and a
 * remark. AddFields registers these eleven fields in declaration order and then calls the base
 * AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateButcherDetail:CreateBaseTable
    {
        public CreateButcherDetail(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // ProductPlan_ID, DetailID, Goods_ID and IsFinish are the four not-null columns; every
            // other column takes the FieldInfo default.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductPlan_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "DetailID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // Each Varchar column in this table is limited to 100 characters, so a code, name,
            // spec, unit, department or remark longer than that will not fit.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_Code",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_Spec",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_MainUnit",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // PlanNumber holds up to twelve integer digits and six decimals; for example, 250.125
            // is kept as 250.125000.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "PlanNumber",
                FieldType = FBType.Decimal,
                FieldTypeParams = "(18, 6)"
            });
            // IsFinish is a not-null Boolean, so every row must carry an explicit true or false.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "IsFinish",
                FieldType = FBType.Boolean,
                IsNotNull = true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Department_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });

            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "Remark",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)"
            });

            base.AddFields(cth);
        }
    }
}
