/*
 * Describes one column for CreateTableHelper: GetSQL renders its definition fragment, and the
 * generator and trigger methods pass the table name through to SqlUtil to build the statements
 * that give an auto-increment column its values. The three flags start false. Only IsAutoIncrease
 * makes CreateTableHelper collect the extra statements for this field.
 */
using FireBirdUtil.SqlUtils;
using System;
namespace FireBirdUtil.DataTypes
{
    public class FieldInfo
    {
        public FieldInfo() { }

        /// <summary>
        /// 表示该字段是否为具有唯一性KEY。只有一个字段可以为唯一性的Key
        /// </summary>
        public bool IsKey { get { return _IsKey; } set { _IsKey = value; } }
        /// <summary>
        /// 表示该字段是否只有具体的值，而不为Null
        /// </summary>
        public bool IsNotNull { get { return _IsNotNull; } set { _IsNotNull = value; } }

        /// <summary>
        /// 该字段是否为自动增长
        /// </summary>
        public bool IsAutoIncrease { get { return _IsAutoIncrease; } set { _IsAutoIncrease = value; } }

        /// <summary>
        /// 表示该字段表在数据表中的名字。该字段会决定最终数据表中字段的名称
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 表示该字段在数据库中的类型。该字段会决定最终数据表该列的类型。必须明确赋值
        /// </summary>
        public FBType FieldType { get; set; }
        /// <summary>
        /// 表示字段类型的附加参数，会直接追加在类型之后，如(18,2)
        /// </summary>
        public string FieldTypeParams { get; set; }

        /// <summary>
        /// 获取列的SQL语句
        /// </summary>
        /// <returns></returns>
        public string GetSQL()
        {
            if (string.IsNullOrEmpty(FieldName)) throw new ArgumentException("FieldName参数没有赋值");
            // FBType has no zero member, so zero means the property was never assigned.
            if (FieldType == 0) throw new ArgumentException("FieldType参数没有赋值。该参数表示数据库中字段的类型");

            string sql = FieldName + " " + FBTypeUtil.ToTypeString(FieldType);
            // Parameters are appended with no space, so they must carry their own parentheses,
            // e.g. Varchar plus "(100)" gives "Varchar(100)".
            if (!string.IsNullOrEmpty(FieldTypeParams)) sql += FieldTypeParams;
            if (_IsNotNull) sql += " not null";
            // Example: name ID, type Integer, not null and key yields "ID Integer not null primary
            // key".
            if (_IsKey) sql += " primary key";
            return sql;
        }

        public string GetSql_AddGenerator(string tableName)
        {
            return SqlUtil.GetSql_AddGenerator(tableName);
        }
        public string GetSql_SelectGeneratorCount(string tableName)
        {
            return SqlUtil.GetSql_SelectGeneratorCount(tableName);
        }
        public string GetSql_DropGenerator(string tableName)
        {
            return SqlUtil.GetSql_DropGenerator(tableName);
        }
        public string GetSql_AddAutoIncreaseTrigger(string tableName)
        {
            return GetSql_AddAutoIncreaseTrigger(tableName, null);
        }
        /// <summary>
        /// A non-empty type name wraps the generator value in a cast for a key column that isn't
        /// numeric; null leaves the plain gen_id call.
        /// </summary>
        public string GetSql_AddAutoIncreaseTrigger(string tableName, string AutoIncreasedFieldTypeIfNotNum)
        {
            return SqlUtil.GetSql_AddAutoIncreaseTrigger(tableName, FieldName, AutoIncreasedFieldTypeIfNotNum);
        }
        private bool _IsKey = false;
        private bool _IsNotNull = false;
        private bool _IsAutoIncrease = false;
    }
}
