/*
 * Copies cars and accounting units from the weigh terminal service into the local tables T_C and
 * T_A. Each method builds one insert statement per item and runs them all on a single SqlHelperEx,
 * which the using block disposes at the end. Both methods record failed items and carry on instead
 * of stopping at the first failure.
 */
using System.Collections.Generic;
using WeighBusiness.Utils.SqlUtils;
using Update.WeighTerminalService;

namespace Update.Utils
{
    public class DatabaseUtil
    {

        public static bool InsertCar(IList<ClientCar> allNeedInsert, out Dictionary<long, string> faileds)
        {
            faileds = new Dictionary<long, string>();
            bool ret = true;
            bool exSuccess;
            using (SqlHelperEx helper = new SqlHelperEx())
            {
                foreach (ClientCar car in allNeedInsert)
                {
                    // An item whose SQL comes back null or empty is skipped and is not counted as
                    // a failure.
                    string sql = WeighBusiness.Utils.SqlUtils.InsertUtil.GetInsertSql("T_C", new string[] { "Car_ID", "Car_Name" }, new string[] { car.Car_ID.ToString(), car.Car_Name });
                    if (string.IsNullOrEmpty(sql))
                    {
                        continue;
                    }
                    helper.ExecuteNonQuery(sql, out exSuccess);
                    if (!exSuccess)
                    {
                        // Failures are keyed by ID; Dictionary.Add throws ArgumentException if two
                        // failing items share an ID, which ends the loop.
                        faileds.Add(car.Car_ID, car.Car_Name);
                        ret = false;
                    }
                }
            }
            // True when every executed statement succeeded, which includes an empty list.
            return ret;
        }

        public static bool InsertAccountingUnit(IList<ClientAccountingUnit> allNeedInsert, out Dictionary<long, string> faileds)
        {
            faileds = new Dictionary<long, string>();
            bool ret = true;
            bool exSuccess;
            using (SqlHelperEx helper = new SqlHelperEx())
            {
                foreach (ClientAccountingUnit unit in allNeedInsert)
                {
                    string sql = WeighBusiness.Utils.SqlUtils.InsertUtil.GetInsertSql("T_A", new string[] { "AccountingUnit_ID", "AccountingUnit_Name" }, new string[] { unit.AccountingUnit_ID.ToString(), unit.AccountingUnit_Name });
                    if (string.IsNullOrEmpty(sql))
                    {
                        continue;
                    }
                    helper.ExecuteNonQuery(sql, out exSuccess);
                    if (!exSuccess)
                    {
                        faileds.Add(unit.AccountingUnit_ID, unit.AccountingUnit_Name);
                        ret = false;
                    }
                }
            }
            return ret;
        }
    }
}
