using System;
using System.Data;
using Utils.Datas;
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

            Assert.Equal(0L, empty[0].GetLongNum());
            Assert.Null(empty[0].GetLongNullNum());
            Assert.Equal(0m, empty[1].GetDecimalNum());
            Assert.Null(empty[1].GetDecimalNullNum());
            Assert.Equal(string.Empty, empty[2].ToStringEmptyIfNull());
            Assert.Equal(string.Empty, ((object)null).ToStringEmptyIfNull());
            Assert.Equal(0, ((object)null).GetIntNum());

            Assert.Equal(12L, full[0].GetLongNum());
            Assert.Equal(3.25m, full[1].GetDecimalNullNum());
            Assert.Equal(7, full[2].GetIntNullNum());
            Assert.Equal((short)7, full[2].GetShortNum());
            Assert.Equal(12L, DataTypeUtil.GetLongNum(full[0]));
            Assert.Throws<FormatException>(() => "x".GetIntNum());
        }

        [Fact]
        public void FormatWithFillsPlaceholders()
        {
            Assert.Equal("select * from T_S where ID=5 and A='b'", "select * from {0} where ID={1} and A='{2}'".FormatWith("T_S", 5, "b"));
        }
    }
}
