/*
 * Builds a table from FieldInfo entries and creates it when it is missing. CreateTableIfNotExist
 * checks the catalog, joins each field's definition into one create statement, then, if a field is
 * auto-increment, sets up its generator and trigger in a separate transaction, and finally runs
 * optional caller SQL in another. Fields must be added before the create call. Each step runs on
 * its own connection rather than one shared transaction, so a failure in a later step leaves the
 * created table in place.
 */
using FireBirdUtil.SqlUtils;
using FireBirdUtil.DataTypes;
using System;
using System.Collections.Generic;
namespace FireBirdUtil.SqlHelpers
{
    public class CreateTableHelper
    {
        public CreateTableHelper(string database, string tableName)
        {
            if (string.IsNullOrEmpty(database) || string.IsNullOrEmpty(tableName)) throw new ArgumentException("构造函数的参数不允许为空");

            _database = database;
            _tableName = tableName;
            _fields = new List<FieldInfo>();
        }
        private string _database;
        private string _tableName;
        /// <summary>
        /// Kept in insertion order, which becomes the column order in the create statement.
        /// </summary>
        private List<FieldInfo> _fields;

        public void AddField(FieldInfo fieldInfo)
        {
            _fields.Add(fieldInfo);
        }

        private void AlterTable(string database, string tableName)
        {
        }

        public void CreateTableIfNotExist(string sqlAfterCreateTable = null)
        {
            if (SQLExecuteUtil.IsTableExist(_database, _tableName))
            {
                AlterTable(_database, _tableName);
            }
            else
            {
                string selectGeneratorCountSql, dropGeneratorSql, addGeneratorSql, addTriggerSql;
                // The four outputs stay empty strings unless some field is auto-increment.
                List<string> fieldSqls = GetFieldSqls(_tableName, _fields, out selectGeneratorCountSql, out dropGeneratorSql, out addGeneratorSql, out addTriggerSql);

                // Example: fields "ID Integer not null primary key" and "NAME Varchar(50)" join
                // into the column list "ID Integer not null primary key,NAME Varchar(50)".
                SQLExecuteUtil.CreateTable(_database, _tableName, string.Join(",", fieldSqls));

                // The add-generator statement marks that an auto-increment field exists; the other
                // three are always set along with it.
                if (!string.IsNullOrEmpty(addGeneratorSql))
                    AddAutoIncrease(_database, selectGeneratorCountSql, dropGeneratorSql, addGeneratorSql, addTriggerSql);

                if (!string.IsNullOrEmpty(sqlAfterCreateTable))
                {
                    ExecuteSqlAfterCreateTable(_database, sqlAfterCreateTable);
                }
            }
        }
        /// <summary>
        /// Runs the generator steps in one transaction: an existing generator of the same name is
        /// dropped first so create generator doesn't fail, then the trigger is added. Any error
        /// rolls back all of them and is rethrown.
        /// </summary>
        private void AddAutoIncrease(string database, string selectGeneratorCountSql, string dropGeneratorSql, string addGeneratorSql, string addTriggerSql)
        {
            SqlHelper helper = new SqlHelper(database);
            helper.CreateTransaction();
            try
            {
                int genCount = helper.Query<int>(selectGeneratorCountSql, (obj) =>
                {
                    return Convert.ToInt32(obj);
                });
                if (genCount > 0)
                    helper.ExecuteNonQuery(dropGeneratorSql);
                helper.ExecuteNonQuery(addGeneratorSql);
                helper.ExecuteNonQuery(addTriggerSql);
                helper.Commit();
            }
            catch (Exception ex)
            {
                helper.Rollback();
                // The original exception's full text, stack included, becomes the message of the
                // new one.
                throw new ApplicationException(ex.ToString());
            }
            finally
            {
                helper.Dispose();
            }
        }
        /// <summary>
        /// Renders every field's definition and, for an auto-increment field, the four generator
        /// statements keyed to the table name.
        /// </summary>
        private static List<string> GetFieldSqls(string tableName, List<FieldInfo> fieldInfos, out string selectGeneratorCountSql,
            out string dropGeneratorSql, out string addGeneratorSql, out string addTriggerSql)
        {
            selectGeneratorCountSql = string.Empty;
            dropGeneratorSql = string.Empty;
            addGeneratorSql = string.Empty;
            addTriggerSql = string.Empty;
            List<string> FieldSqls = new List<string>();
            foreach (FieldInfo field in fieldInfos)
            {
                FieldSqls.Add(field.GetSQL());
                // If several fields are flagged, each overwrites the outputs, so only the last one
                // gets a generator and trigger.
                if (field.IsAutoIncrease)
                {
                    selectGeneratorCountSql = field.GetSql_SelectGeneratorCount(tableName);
                    dropGeneratorSql = field.GetSql_DropGenerator(tableName);
                    addGeneratorSql = field.GetSql_AddGenerator(tableName);
                    addTriggerSql = field.GetSql_AddAutoIncreaseTrigger(tableName);
                }
            }
            return FieldSqls;
        }
        /// <summary>
        /// Runs the caller's SQL as a single statement in its own transaction, rolled back and
        /// rethrown on error.
        /// </summary>
        private void ExecuteSqlAfterCreateTable(string database, string sqlAfterCreateTable)
        {
            SqlHelper helper = new SqlHelper(database);
            helper.CreateTransaction();
            try
            {
                helper.ExecuteNonQuery(sqlAfterCreateTable);
                helper.Commit();
            }
            catch (Exception ex)
            {
                helper.Rollback();
                throw new ApplicationException(ex.ToString());
            }
            finally
            {
                helper.Dispose();
            }
        }
    }
}
