/*
 * Checks the Utils helpers: DataRow cell conversions on DBNull, null and text, Excel export and
 * read-back with skipped rows, locating the program's folder, reading a file that another stream
 * holds open, the XML system config, and FormatWith.
 */
using System;
using System.Data;
using System.IO;
using Utils.Datas;
using Utils.Files;
using Utils.Path;
using Xunit;

namespace ClientTests
{
    public class UtilsTests
    {
        [Fact]
        public void DataRowCellsConvertInExtensionForm()
        {
            var table = new DataTable();
            table.Columns.Add("L", typeof(long));
            table.Columns.Add("D", typeof(decimal));
            table.Columns.Add("S", typeof(string));
            table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value);
            table.Rows.Add(12L, 3.25m, "7");
            DataRow empty = table.Rows[0], full = table.Rows[1];

            // DBNull and plain null become 0 in the Num forms, null in the NullNum forms, and an
            // empty string in ToStringEmptyIfNull.
            Assert.Equal(0L, empty[0].GetLongNum());
            Assert.Null(empty[0].GetLongNullNum());
            Assert.Equal(0m, empty[1].GetDecimalNum());
            Assert.Null(empty[1].GetDecimalNullNum());
            Assert.Equal(string.Empty, empty[2].ToStringEmptyIfNull());
            Assert.Equal(string.Empty, ((object)null).ToStringEmptyIfNull());
            Assert.Equal(0, ((object)null).GetIntNum());

            Assert.Equal(12L, full[0].GetLongNum());
            Assert.Equal(3.25m, full[1].GetDecimalNullNum());
            // The text "7" parses to int and to short, while "x" throws FormatException rather
            // than falling back to 0.
            Assert.Equal(7, full[2].GetIntNullNum());
            Assert.Equal((short)7, full[2].GetShortNum());
            // Calling through DataTypeUtil gives the same result as the extension form.
            Assert.Equal(12L, DataTypeUtil.GetLongNum(full[0]));
            Assert.Throws<FormatException>(() => "x".GetIntNum());
        }

        [Fact]
        public void ExcelReadStartsAtFirstRowAndLeavesOutTheEndRows()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Weight");
            table.Rows.Add("牛腱", "12.5");
            table.Rows.Add("牛腩", "3");
            table.Rows.Add("合计", "15.5");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            ExcelHelper.ExportExcel(table, "产出", file);

            // row 0 is the header text, row 1 the column names, and the last row a footer
            var read = ExcelHelper.ReadExcel(file, firstRow: 1, invalidEndRowNumber: 1).Tables[0];
            // Of the three data rows written, the column-name row becomes the columns and the
            // total row is dropped, leaving 2 rows.
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("Weight", read.Columns[1].ColumnName);
            Assert.Equal("牛腩", read.Rows[1]["Name"]);
        }

        [Fact]
        public void FilesAreFoundBesideTheProgramAndReadWhileOpenElsewhere()
        {
            string cwd = Environment.CurrentDirectory;
            try
            {
                // Moving the current directory shows that GetApplicationPath does not follow it.
                // The finally block restores the directory for the other tests.
                Environment.CurrentDirectory = Path.GetTempPath();
                Assert.True(File.Exists(Path.Combine(PathUtil.GetApplicationPath(), "Utils.dll")));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Configs><!-- 系统 --><Item Name=\"A\" DisplayName=\"甲\" WebRoot=\"/a\" /></Configs>");
            // The file stays open with FileShare.Read while ReadFile reads it.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.Contains("WebRoot", ReadWriteFile.ReadFile(file));
            // Entries are keyed by the Item's Name, with WebRoot as the Value.
            Assert.Equal("/a", XmlConfig.GetAllSystemConfigs(file)["A"].Value);
        }

        [Fact]
        public void FormatWithFillsPlaceholders()
        {
            Assert.Equal("select * from T_S where ID=5 and A='b'", "select * from {0} where ID={1} and A='{2}'".FormatWith("T_S", 5, "b"));
        }
    }
}
