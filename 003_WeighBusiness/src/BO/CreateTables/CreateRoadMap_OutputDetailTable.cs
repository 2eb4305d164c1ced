/*
 * Defines the column layout of a road-map output detail table by registering fields on a
 * caller-supplied CreateTableHelper. It follows the input detail creator but adds a
 * ProductShift_Name text field. That makes ten fields: the same four NOT NULL ones and six
 * nullable ones, registered before CreateBaseTable.AddFields runs. The table name comes from the
 * constructor argument, not from this class.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateRoadMap_OutputDetailTable : CreateBaseTable
    {
        /// <summary>
        /// Passes the table name to CreateBaseTable unchanged.
        /// </summary>
        public CreateRoadMap_OutputDetailTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // The first four fields are NOT NULL, so a row needs a detail ID, goods ID, goods name
            // and goods code before it can be inserted.
            cth.AddField(new FieldInfo()
            {
                FieldName = "Detail_ID",
                FieldType = FBType.Integer,
                IsNotNull=true
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_ID",
                FieldType = FBType.Integer,
                IsNotNull=true
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull=true
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "Goods_Code",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull=true
            });

            // Every field from here on is nullable. The order differs from the input detail
            // creator, which registers RoadMap_Name last.
            cth.AddField(new FieldInfo()
            {
                FieldName = "RoadMap_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });

            // ProductShift_Name is the field this table has that the input detail table does not,
            // so a row here can carry the shift name next to its ID.
            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductShift_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "RoadMap_ID",
                FieldType = FBType.Integer,
                IsNotNull = false
            });
            
            // RowVersion is a Varchar(100) here as well, matching the string RowVersion on
            // RoadMap_OutputDetail.
            cth.AddField(new FieldInfo()
            {
                FieldName = "RowVersion",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "Routing_ID",
                FieldType = FBType.Integer,
                IsNotNull=false
            });
            // The base registration runs after this table's ten fields.
            base.AddFields(cth);
        }
    }
}
