/*
 * Abstract base for entity tables: it adds a required integer RowVersion column and then defers to
 * CreateBaseTable. Subclasses such as CreateWeighTable add their own columns first and then call
 * this.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO.CreateTables
{
    /// <summary>
    /// 主数据表建表类
    /// </summary>
    public abstract class CreateEntityTable : CreateBaseTable
    {
        public CreateEntityTable(string tableName)
            : base(tableName)
        {
        }

        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo { FieldName = "RowVersion", FieldType = FBType.Integer, IsNotNull = true });
            base.AddFields(cth);
        }
    }
}
