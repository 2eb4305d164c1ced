/*
 * Exercises the FireBird helper library on a new database file in a unique temp folder per test.
 * Tables are made with CreateTableHelper, rows are written through SQLExecuteUtil or a SqlHelper,
 * and transactions are either committed or rolled back. Because every test has its own file, the
 * auto-increase ids start at 1.
 */
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;
using FireBirdUtil.SqlUtils;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ClientTests
{
    public class FireBirdUtilTests
    {
        static string NewDatabase()
        {
            // The "N" format gives 32 hex digits with no dashes, and a new folder on each call
            // keeps tests from sharing a database.
            string dir = Path.Combine(Path.GetTempPath(), "fbtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "test.fdb");
            SQLExecuteUtil.CreateDataBaseIfNotExist(db);
            return db;
        }

        static void CreateItems(string db)
        {
            var helper = new CreateTableHelper(db, "Items");
            // ID is the auto-increase key, so inserts leave it out and the database fills it in.
            helper.AddField(new FieldInfo { FieldName = "ID", FieldType = FBType.Integer, IsKey = true, IsNotNull = true, IsAutoIncrease = true });
            helper.AddField(new FieldInfo { FieldName = "Name", FieldType = FBType.Varchar, FieldTypeParams = "(50)" });
            helper.AddField(new FieldInfo { FieldName = "Amount", FieldType = FBType.Decimal, FieldTypeParams = "(18,2)" });
            helper.CreateTableIfNotExist();
        }

        [Fact]
        public void CreatedTableFillsAutoIncreaseIdAndSecondCreateIsNoOp()
        {
            string db = NewDatabase();
            CreateItems(db);
            Assert.True(SQLExecuteUtil.IsTableExist(db, "Items"));
            SQLExecuteUtil.Insert(db, "Items", new Dictionary<string, object> { { "Name", "a" }, { "Amount", 1.5m } });
            // Calling create again on an existing table must keep its row. The next insert then
            // gets ID 2, and GetCurrentID reports that last id as a long.
            CreateItems(db);
            SQLExecuteUtil.Insert(db, "Items", new Dictionary<string, object> { { "Name", "b" }, { "Amount", 2m } });
            using (var helper = new SqlHelper(db))
            {
                var table = helper.Query("select ID, Name from Items order by ID");
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(1, table.Rows[0]["ID"]);
                Assert.Equal(2, table.Rows[1]["ID"]);
                Assert.Equal(2L, helper.GetCurrentID("Items"));
            }
        }

        [Fact]
        public void TransactionInsertsUpdatesDeletesAndRollsBack()
        {
            string db = NewDatabase();
            CreateItems(db);
            using (var helper = new SqlHelper(db))
            {
                helper.CreateTransaction();
                // The apostrophe in the name is doubled inside the SQL literal of the where
                // clause. The string "null" is stored as SQL NULL. Row x is inserted and then
                // deleted, so the count inside the open transaction is 1.
                helper.Insert("Items", new Dictionary<string, object> { { "Name", "O'Brien" }, { "Amount", 3m } });
                helper.Insert("Items", new Dictionary<string, object> { { "Name", "x" }, { "Amount", "null" } });
                helper.Update("Items", new Dictionary<string, object> { { "Amount", 4m } }, "where Name='O''Brien'");
                helper.Delete("Items", "where Name='x'");
                Assert.Equal(1, helper.Query<int>("select count(*) from Items", Convert.ToInt32));
                helper.Commit();
            }
            using (var helper = new SqlHelper(db))
            {
                var table = helper.Query("select Name, Amount from Items");
                Assert.Single(table.Rows);
                Assert.Equal("O'Brien", table.Rows[0]["Name"]);
                Assert.Equal(4m, table.Rows[0]["Amount"]);

                // Sets NULL once through the string "null" and once through a C# null; both read
                // back as DBNull inside the transaction. The rollback undoes both, so a new helper
                // sees only the one committed row.
                helper.CreateTransaction();
                helper.Insert("Items", new Dictionary<string, object> { { "Name", "y" }, { "Amount", "null" } });
                Assert.Equal(DBNull.Value, helper.Query("select Amount from Items where Name='y'").Rows[0][0]);
                helper.Update("Items", new Dictionary<string, object> { { "Amount", null } }, "where Name='O''Brien'");
                Assert.Equal(DBNull.Value, helper.Query("select Amount from Items where Name='O''Brien'").Rows[0][0]);
                helper.Rollback();
            }
            using (var helper = new SqlHelper(db))
                Assert.Single(helper.Query("select Name from Items").Rows);
        }
    }
}
