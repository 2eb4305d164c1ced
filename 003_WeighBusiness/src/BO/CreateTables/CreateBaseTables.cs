/*
 * Creates Firebird tables on demand. A subclass describes its columns in AddFields, and Create
 * asks CreateTableHelper to build the table only if it does not already exist, passing along
 * SqlAfterCreateTable. The constructor builds the helper and calls AddFields at once, so an
 * override runs before the subclass's own constructor body and cannot rely on fields that body
 * sets. CreateBaseTable fixes the database and adds an auto-increment integer key named ID.
 */
using System;
using FireBirdUtil.SqlHelpers;
using FireBirdUtil.DataTypes;

namespace WeighBusiness.BO.CreateTables
{
    public abstract class CreateTable
    {
        private string _SqlAfterCreateTable;

        //set Sql after creating the table
        public string SqlAfterCreateTable
        {
            // Can only be set from outside. Set it before calling Create, because the value is
            // read only at that point.
            private get { return _SqlAfterCreateTable; }
            set { _SqlAfterCreateTable = value; }
        }

        private CreateTableHelper _CTH;

        public CreateTable(string database, string tableName)
        {
            if (string.IsNullOrEmpty(database) || string.IsNullOrEmpty(tableName))
                throw new ArgumentException("构造函数的参数不能为空");
            _CTH = new CreateTableHelper(database, tableName);
            AddFields(_CTH);
        }

        public abstract void AddFields(CreateTableHelper cth);

        public bool Create()
        {
            string errorMessage;
            return Create(out errorMessage);
        }

        /// <summary>
        /// Any exception from the helper is caught. The method then returns false, and errorMessage
        /// holds the exception's full text including its stack trace.
        /// </summary>
        public bool Create(out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                _CTH.CreateTableIfNotExist(_SqlAfterCreateTable);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return false;
            }
        }
    }

    public abstract class CreateBaseTable : CreateTable
    {
        /// <summary>
        /// Every base table lives in the local database, TableNames.数据库.
        /// </summary>
        public CreateBaseTable(string tableName) : base(WeighBusiness.Utils.TableNames.数据库, tableName) { }


        /// <summary>
        /// A subclass override keeps the ID key only if it calls this base version.
        /// </summary>
        public override void AddFields(CreateTableHelper cth)
        {
            cth.AddField(new FieldInfo
            {
                FieldName = "ID",
                FieldType = FBType.Integer,
                IsKey = true,
                IsAutoIncrease = true,
                IsNotNull = true
            });
        }
    }
}
