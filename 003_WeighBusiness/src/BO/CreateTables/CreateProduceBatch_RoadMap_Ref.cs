/*
 * Declares a two-column table, named by the caller, with ProduceBatch_ID and RoadMap_ID as
 * not-null integers, then adds the base class's fields.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateProduceBatch_RoadMap_Ref : CreateBaseTable
    {
        public CreateProduceBatch_RoadMap_Ref(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Both columns are not null, so every row must supply both a batch ID and a road map
            // ID.
            cth.AddField(new FieldInfo()
                {
                    FieldName = "ProduceBatch_ID",
                    FieldType = FBType.Integer,
                    IsNotNull = true
                });
            cth.AddField(new FieldInfo()
                {
                    FieldName = "RoadMap_ID",
                    FieldType = FBType.Integer,
                    IsNotNull = true
                });
            base.AddFields(cth);
        }
    }


}
