/*
 * Declares a three-column table, named by the caller, holding a ProductPlan_ID, a PlanDate
 * timestamp and a RowVersion, all not null. It then calls the base AddFields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductPlanTable : CreateBaseTable
    {
        public CreateProductPlanTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "ProductPlan_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            // PlanDate is a Timestamp rather than a date, so it carries a time of day as well.
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "PlanDate",
                FieldType = FBType.Timestamp,
                IsNotNull=true
            });
            cth.AddField(new FireBirdUtil.DataTypes.FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Integer,
                IsNotNull = true
            });

            base.AddFields(cth);
        }
    }
}
