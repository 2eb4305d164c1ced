/*
 * Defines the column layout of a road-map input detail table by registering fields on a
 * CreateTableHelper that the caller supplies. AddFields registers nine fields. Four are NOT NULL
 * and five are nullable. It then hands the same helper to CreateBaseTable.AddFields. The table
 * name is not fixed here; it comes from the constructor argument, so the layout can be built under
 * any name.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateRoadMap_InputDetailTable : CreateBaseTable
    {
        /// <summary>
        /// The name goes to CreateBaseTable unchanged, so the same creator serves for any table
        /// name the caller chooses.
        /// </summary>
        public CreateRoadMap_InputDetailTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            // Detail_ID, Goods_ID, Goods_Name and Goods_Code are the only NOT NULL fields, so a
            // row inserted into this table must supply all four.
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

            // FieldTypeParams gives the Varchar its length, 100 here, which is the same limit
            // every text field in this table uses.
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

            cth.AddField(new FieldInfo()
            {
                FieldName="RoadMap_ID",
                FieldType=FBType.Integer,
                IsNotNull=false
            });
            
            // RowVersion is a Varchar(100) rather than an integer, and that is why
            // RoadMap_InputDetail holds it as a string.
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

            cth.AddField(new FieldInfo()
            {
                FieldName = "ProductShift_ID",
                FieldType = FBType.Integer,
                IsNotNull=false
            });

            cth.AddField(new FieldInfo()
            {
                FieldName = "RoadMap_Name",
                FieldType = FBType.Varchar,
                FieldTypeParams = "(100)",
                IsNotNull = false
            });
            // The base call comes last, so whatever CreateBaseTable.AddFields registers follows
            // the nine fields above.
            base.AddFields(cth);
        }
    }
}
