/*
 * Marks a property as a reference into another table and looks up the value to show for it. The
 * attribute records four things: the join property on the marked class, the other table's type,
 * the column to match in that table and the column to return. GetValue builds a select from these,
 * uses the other type's name as the table name, and runs it with the join value bound as a
 * parameter. AttributesUtil.SetReferenceValue drives it through ThisTableJoinProperty and
 * GetValue.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace Utils.Attributes
{
    /// <summary>
    /// 标记该列是某张表的主键，查询此表用的是列名称。而本表是通过列ID查询的。这样某表显示时，不会被修改其中的某一字段影响而无法显示.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataReferenceAttribute : Attribute
    {
        private string _ThisTableJoinProperty;
        private Type _OtherTableType;
        private string _OtherTableJoinProperty;
        private string _NeedProperty;
        /// <summary>
        /// 标记某一列是别的某一表的引用
        /// </summary>
        /// <param name="thisTableJoinProperty">两表关联属性：这张表</param>
        /// <param name="otherTableType">两表关联属性：那张表</param>
        /// <param name="needProperty">relatedTable中需要返回的值</param>
        public DataReferenceAttribute(string thisTableJoinProperty, Type otherTableType,  string needProperty)
        {
            _ThisTableJoinProperty = thisTableJoinProperty;
            _OtherTableType =otherTableType;
            // The three-argument constructor matches on the other table's "ID" column. The
            // four-argument constructor chains to it and then replaces that column.
            _OtherTableJoinProperty = "ID";
            _NeedProperty = needProperty;
        }
        /// <summary>
        /// 标记某一列是别的某一表的引用
        /// </summary>
        /// <param name="thisTableJoinProperty">两表关联属性：这张表</param>
        /// <param name="otherTableType">两表关联属性：那张表</param>
        /// <param name="otherTableJoinProperty">两表关联属性：那张表</param>
        /// <param name="needProperty">otherTable中需要返回的值</param>
        public DataReferenceAttribute(string thisTableJoinProperty, Type otherTableType,  string otherTableJoinProperty,string needProperty)
            :this( thisTableJoinProperty,otherTableType,needProperty)
        {
            _OtherTableJoinProperty = otherTableJoinProperty;
        }

        public string ThisTableJoinProperty
        {
            get { return _ThisTableJoinProperty; }
            private set { _ThisTableJoinProperty = value; }
        }

        public object GetValue(string thisTablePropertyValue,string connectionStr){
            // A value that IsNullOrEmpty accepts, or the text "0", returns an empty string without
            // querying.
            if(thisTablePropertyValue.IsNullOrEmpty() || thisTablePropertyValue=="0")
                return string.Empty;
            string tableName= _OtherTableType.Name;
            string sql = "select {0} from {1} where {2} = @value";
            // For example, needProperty "Name", a type named Customer and the default join column
            // give "select Name from Customer where ID = @value".
            sql = string.Format(sql, _NeedProperty,tableName, _OtherTableJoinProperty);
            SqlDataAdapter sda = new SqlDataAdapter(sql,connectionStr);
            sda.SelectCommand.Parameters.AddWithValue("@value", thisTablePropertyValue);
            DataSet ds = new DataSet();
            sda.Fill(ds);
            DataTable dt = ds.Tables[0];
            // With no matching row the result is an empty string. Otherwise it is the first column
            // of the first row.
            if (dt.Rows.Count == 0)
                return "";
            else
                return dt.Rows[0][0];
        }
    }
}
