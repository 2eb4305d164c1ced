/*
 * Car record for table T_C, with plate number and weight both kept as strings, plus a DataRow
 * extension that fills Car_Number, Car_Weight and ID.
 */
using WeighBusiness.Utils.SqlUtils;
using System.Data;
using Utils.Datas;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 车辆
    /// </summary>
    public class Car : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "T_C"; }
        }

        private string car_Number;
        public string Car_Number
        {
            get { return car_Number; }
            set { car_Number = value; }
        }

        private string car_Weight;
        public string Car_Weight
        {
            get { return car_Weight; }
            set { car_Weight = value; }
        }
        #endregion
    }

    public static class CarUtil
    {
        public static Car ToCar(this DataRow row)
        {
            // A DBNull number or weight becomes an empty string. The (int) cast unboxes directly,
            // so the ID column must hold an Int32, or an InvalidCastException is thrown.
            return new Car { Car_Number = row["Car_Number"].ToString(), 
                Car_Weight = row["Car_Weight"].ToString() ,
            ID=(int)row["ID"]};
        }
    }
}
