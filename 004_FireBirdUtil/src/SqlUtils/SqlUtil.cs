/*
 * Builds Firebird SQL text by string concatenation for catalog checks, table creation, inserts,
 * deletes, updates and the generator-plus-trigger scheme behind auto-increment columns. Names are
 * upper-cased only when compared with the system catalog, which stores unquoted identifiers in
 * upper case. Generator and trigger names derive from the table name, and GetGeneratorName ties
 * the create, drop, count and GEN_ID statements to the same generator.
 */
using FireBirdUtil.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
namespace FireBirdUtil.SqlUtils
{
    public class SqlUtil
    {
        #region 建表相关

        public static string GetJudgeTableExistSql(string tableName)
        {
            return @"select count(*) from rdb$relations where rdb$relation_name='" + tableName.ToUpper() + "' AND RDB$VIEW_SOURCE IS NULL";
        }

        /// <summary>
        /// tableParams是建表时的参数，不需带括号,
        /// 如
        /// id integer not null primary key,
        ///     name varchar(100) not null
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="tableParams"></param>
        /// <returns></returns>
        public static string GetCreateTableSql(string tableName, string tableParams)
        {
            return "create table " + tableName + " (" + tableParams + ")";
        }

        public static string GetInsertSql(string tableName, IDictionary<string, object> fieldsValues)
        {
            string sql = @"insert into {0} ({1}) values ({2})";

            // Every value is quoted as text with single quotes doubled; e.g. {NAME: "O'Brien",
            // AGE: 3} gives insert into T (NAME, AGE) values ('O''Brien', '3'). Convert.ToString
            // turns a null into an empty string, and the text "null" later becomes SQL NULL in
            // SqlExecuteBaseUtil.
            sql = string.Format(sql, tableName, string.Join(", ", fieldsValues.Keys), "'" + string.Join("', '", fieldsValues.Values.Select(value => Convert.ToString(value).Replace("'", "''"))) + "'");

            return sql;
        }

        #endregion

        #region 删改相关

        /// <summary>
        /// 不建议使用
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static string GetDropSql(string tableName)
        {
            return "drop table " + tableName;
        }

        public static string GetDeleteSql(string tableName)
        {
            return "delete from " + tableName;
        }

        public static string GetDeleteSql(string tableName, string conditions)
        {
            return "delete from " + tableName + " " + conditions;
        }

        public static string GetUpdateSql(string tableName, Dictionary<string, object> newValues, string conditions)
        {
            List<string> setValues = new List<string>();
            foreach (var newValue in newValues)
            {
                setValues.Add(newValue.Key + "=" + UpdateValueToString(newValue.Value));
            }

            return "update " + tableName + " set " + string.Join(", ", setValues) + " " + conditions;
        }
        static string UpdateValueToString(object obj)
        {
            // A C# null becomes an unquoted null, so the column is set to SQL NULL; other values
            // are quoted with single quotes doubled.
            if (obj == null) return "null";
            return "'" + obj.ToString().Replace("'", "''") + "'";
        }

        #endregion

        #region 关于自动增长的列

        /// <summary>
        /// Example: table ORDERS gets generator ORDERS_gen, which the catalog stores as ORDERS_GEN,
        /// hence the ToUpper in the count query.
        /// </summary>
        internal static string GetGeneratorName(string tableName)
        {
            return tableName + "_gen";
        }

        public static string GetSql_AddGenerator(string tableName)
        {
            return "create generator " + GetGeneratorName(tableName);
        }

        public static string GetSql_DropGenerator(string tableName)
        {
            return "drop generator " + GetGeneratorName(tableName);
        }

        public static string GetSql_SelectGeneratorCount(string tableName)
        {
            return string.Format(@"select count(*) from rdb$generators where rdb$generator_name='{0}'",
                GetGeneratorName(tableName).ToUpper());
        }

        public static string GetSql_AddAutoIncreaseTrigger(string tableName, string fieldName, string AutoIncreasedFieldTypeIfNotNum)
        {
            string generatorName = GetGeneratorName(tableName);
            string triggerName = tableName + "_increaseID";
            // Each insert advances the generator by one and takes the new value.
            string getIDSql = string.Format(@"gen_id({0}, 1)", generatorName);
            if (!string.IsNullOrEmpty(AutoIncreasedFieldTypeIfNotNum))
                getIDSql = string.Format("cast({0} as {1})", getIDSql, AutoIncreasedFieldTypeIfNotNum);
            // The trigger fills the column before insert only when it is null or zero, so ids the
            // caller supplies are kept.
            string sql = "\r\ncreate trigger {1} for {2} active before insert\r\nas\r\nbegin\r\n  if ((new.{3} is null) or (new.{3} = 0)) then\r\n  begin\r\n\t  new.{3} = {4};\r\n  end\r\nend\r\n";
            return string.Format(sql, generatorName, triggerName, tableName, fieldName, getIDSql);
        }

        #endregion
    }
}
