/*
 * Models one weighing bill stored in table "T_W". It holds a car reference by ID and name, a car
 * number, a count, a tare weight, a remote ID and a creation time. Its detail rows live in the
 * Details list of Weigh_Detail. The constructor is empty, so every default comes from the field
 * initializers.
 */
using System;
using System.Collections.Generic;
using Utils.Attributes;
using System.Collections.Generic;
namespace WeighBusiness.BO
{
    /// <summary>
    /// 称重
    /// </summary>
    public class Weigh : Bill
    {
        public Weigh()
        {
        }

        /// <summary>
        /// Static, so one value is shared by every Weigh rather than stored per record; readonly
        /// keeps it from changing after the type is initialized.
        /// </summary>
        public static readonly short BillTypeID = 1;

        public override string TableName
        {
            get
            {
                // A fixed string returned on every read; it is not stored in an instance field.
                return "T_W";
            }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDateTime
        {
            get
            {
                // The backing field is a non-nullable DateTime, so this getter never returns null
                // even though the property type is nullable.
                return this._CreateDateTime;
            }
            set
            {
                // Assigning null stores the clock time at the moment of assignment instead, so a
                // null set at 10:00 reads back as 10:00.
                this._CreateDateTime = (value != null ? (DateTime)value : DateTime.Now);
            }
        }

        /// <summary>
        /// Initialized when the object is built, so a new Weigh already carries its construction
        /// time without any setter call.
        /// </summary>
        private DateTime _CreateDateTime = DateTime.Now;
        /// <summary>
        /// 车辆ID
        /// </summary>
        public long Car_ID
        {
            get
            {
                return this._Car_ID;
            }
            set
            {
                this._Car_ID = value;
            }
        }

        /// <summary>
        /// 车辆名称
        /// </summary>
        [DataReference("Car_ID", typeof(BO.Car), "Car_ID", "Car_Name")]
        public string Car_Name
        {
            get
            {
                // Car_Name has its own field, and nothing in this class updates it when Car_ID
                // changes; the DataReference attribute only names Car_ID, Car, Car_ID and
                // Car_Name.
                return this._Car_Name;
            }
            set
            {
                this._Car_Name = value;
            }
        }

        /// <summary>
        /// 车号
        /// </summary>
        public int? CarNumber
        {
            get
            {
                return this._CarNumber;
            }
            set
            {
                this._CarNumber = value;
            }
        }

        /// <summary>
        /// 次数
        /// </summary>
        public int? Number
        {
            get
            {
                return this._Number;
            }
            set
            {
                this._Number = value;
            }
        }

        /// <summary>
        /// 皮重
        /// </summary>
        public decimal? HeadWeight
        {
            get
            {
                return this._HeadWeight;
            }
            set
            {
                this._HeadWeight = value;
            }
        }

        /// <summary>
        /// 远程Weigh_ID
        /// </summary>
        public long? Remote_Weigh_ID
        {
            get
            {
                return this._Remote_Weigh_ID;
            }
            set
            {
                // Stays null until assigned; nothing in this class sets it.
                this._Remote_Weigh_ID = value;
            }
        }



        /// <summary>
        /// 单据细表清单
        /// </summary>
        [DetailInfo(typeof(WeighBusiness.BO.Weigh_Detail))]
        public List<Weigh_Detail> Details
        {
            get
            {
                // There is no setter, so callers add or remove rows in this same list and cannot
                // replace it or set it to null.
                return mDetails;
            }
        }

        /// <summary>
        /// Created at construction, so Details is never null and starts empty for a new bill.
        /// </summary>
        private List<Weigh_Detail> mDetails = new List<Weigh_Detail>();
        private long _Car_ID;
        private string _Car_Name;
        private int? _CarNumber;
        private int? _Number;
        private decimal? _HeadWeight;
        private long? _Remote_Weigh_ID;
    }
}
