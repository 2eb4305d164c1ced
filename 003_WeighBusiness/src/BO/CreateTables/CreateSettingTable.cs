/*
 * Defines a two-column table, a required VARCHAR(100) A and a required VARCHAR(8000) B, and queues
 * one seed row to run once the table exists.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using WeighBusiness.BO;
using Utils.Security;

namespace WeighBusiness.BO.CreateTables
{
    public class CreateSettingTable : CreateBaseTable
    {
        public CreateSettingTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "A", FieldType = FBType.Varchar, FieldTypeParams = "(100)", IsNotNull = true });
            cth.AddField(new FieldInfo { FieldName = "B", FieldType = FBType.Varchar, FieldTypeParams = "(8000)", IsNotNull = true });
            base.AddFields(cth);

            string[] fields = { "A", "B" };
            string[] values = { SecurityUtil.Change("1|system", string.Empty),
                              SecurityUtil.Change(string.Empty, string.Empty) };
            // SqlAfterCreateTable holds an insert into T_S built from the two column names and the
            // changed values: A from "1|system" and B from an empty string, each passed through
            // SecurityUtil.Change.
            SqlAfterCreateTable = WeighBusiness.Utils.SqlUtils.InsertUtil.GetInsertSql("T_S",fields ,values);
        }
    }
}
