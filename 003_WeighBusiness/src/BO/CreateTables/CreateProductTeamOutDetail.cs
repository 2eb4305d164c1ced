/*
 * Declares a three-column table named by the caller that links a ProductTeam_ID, a Goods_ID and a
 * DetailID, all required integers, and then adds the base class's fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProductTeamOutDetail : CreateBaseTable
    {
        public CreateProductTeamOutDetail(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Since all three columns are not null, a row cannot be written without a team ID, a
            // goods ID and a detail ID.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductTeam_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
            cth.AddField(new FieldInfo()
            {
                FieldName = "DetailID",
                FieldType = FBType.Integer,
                IsNotNull = true
            });
          base.AddFields(cth);
        }
    }
}
