/*
 * Writes and removes rows in the local T_C car table, and reads cars through LocalQueryUtil. Each
 * write builds its SQL text first. It then runs that SQL in its own SqlHelperEx transaction, which
 * is committed when the execute reports success and rolled back otherwise.
 */
using System.Collections.Generic;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using FireBirdUtil.SqlUtils;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 车辆信息
    /// </summary>
    public static class CarBL
    {
        /// <summary>
        /// 保存车辆信息
        /// </summary>
        public static bool Save(Car car)
        {
            // Every save goes through Insert; there is no update path here.
            return Insert(car);
        }

        /// <summary>
        /// 新增车辆信息
        /// </summary>
        /// <param name="car"></param>
        /// <returns></returns>
        private static bool Insert(Car car)
        {
            bool result = false;
            string tableName = "T_C";

            // Column names and values are paired by position, so Car_Number and Car_Weight must
            // stay in the same order in both arrays.
            string sql = InsertUtil.GetInsertSql(tableName,
                new string[]{
                    "Car_Number",
                    "Car_Weight"
                },
               new string[]{
                   car.Car_Number,
                   car.Car_Weight
                }
                );

            using (SqlHelperEx db = new SqlHelperEx())
            {

                db.CreateTransaction();
                // The out flag, not an exception, decides the outcome: false rolls back and Insert
                // returns false, while true commits and returns true.
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }

            return result;
        }

        /// <summary>
        /// 根据ID删除车辆信息
        /// </summary>
        /// <param name="ID"></param>
        public static void Delete(long ID )
        {
            // The numeric ID is appended to the where clause against the ID column, and Delete
            // reports nothing back to the caller.
            string sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("T_C", "where ID=" + ID);

            using (SqlHelperEx db = new SqlHelperEx())
            {
                db.CreateTransaction();
                bool result;
                db.ExecuteNonQuery(sql, out result);
                if (result == false)
                    db.Rollback();
                else
                    db.Commit();
            }
        }

        /// <summary>
        /// 加载所有车辆信息（在传入的时候校验）
        /// </summary>
        /// <returns></returns>
        public static IList<Car> LoadAll()
        {
            return LocalQueryUtil.GetLocalCars();
        }

        /// <summary>
        /// （在传入的时候校验）
        /// </summary>
        /// <returns></returns>
        public static Car Load(string carNumber)
        {
            // Lookup by car number is done entirely by LocalQueryUtil; this method adds no checks
            // of its own.
            return LocalQueryUtil.GetLocalCar(carNumber);
        }
    }
}
