/*
 * Holds an accounting unit mapped to table T_A, whose own ID and name fields sit beside the ID
 * inherited from Base. An extension method builds an instance from a DataRow.
 */
using WeighBusiness.Utils.SqlUtils;
using System.Data;
using Utils.Datas;

namespace WeighBusiness.BO
{
    public class AccountingUnit : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "T_A"; }
        }

        private long accountingUnit_id;
        public long AccountingUnit_ID
        {
            get { return accountingUnit_id; }
            set { accountingUnit_id = value; }
        }

        private string accountingUnit_name;
        public string AccountingUnit_Name
        {
            get { return accountingUnit_name; }
            set { accountingUnit_name = value; }
        }

        #endregion
    }

    public static class AccountingUnitUtil
    {
        /// <summary>
        /// Reads only the AccountingUnit_ID and AccountingUnit_Name columns, so the inherited ID
        /// stays at its default.
        /// </summary>
        public static AccountingUnit ToAccountingUnit(this DataRow row)
        {
            return new AccountingUnit { AccountingUnit_ID = DataTypeUtil.GetLongNum(row["AccountingUnit_ID"]), 
                AccountingUnit_Name = row["AccountingUnit_Name"].ToString() };
        }
    }
}
