/*
 * Describes production output in two shapes. ProduceOutput is a header mapped to "ProduceOutput",
 * with account, department, employee, batch, route, shift and domain IDs, a send flag and a
 * Details list of ProduceOutput_Detail lines. ProduceOutputData is a flat object that does not
 * derive from Base and has no TableName. It sets the header fields, ProduceOutput_ID, RoadMap_ID
 * and a line's goods, quantities and production date side by side, so one instance holds header
 * and line values together.
 */
using System;
using System.Collections.Generic;
using Utils.Attributes;

namespace WeighBusiness.BO
{
    public class ProduceOutput : Base
    {
        /// <summary>
        /// Header IDs are non-nullable and read 0 until set; only CreateTime is nullable, so an
        /// unset time reads null rather than DateTime.MinValue.
        /// </summary>
        private long _AccountingUnit_ID;
        private long _Department_ID;
        private long _Employee_ID;
        private DateTime? _CreateTime;
        private long _BatchNumber_ID;
        /// <summary>
        /// ProductLink is a string and may be null.
        /// </summary>
        private string _ProductLink;
        private long _Routing_ID;
        private long _ProductShift_ID;
        private long _Domain_ID;
        private bool _IsSend;
        /// <summary>
        /// Unlike ProduceIntake, this header has no RoadMap_ID, OutGoods_ID, OutGoodsNum or
        /// InputType fields.
        /// </summary>
        public override string TableName
        {
            get { return "ProduceOutput"; }
        }

        public long AccountingUnit_ID
        {
            get { return this._AccountingUnit_ID; }
            set { this._AccountingUnit_ID = value; }
        }

        public long Department_ID
        {
            get { return this._Department_ID; }
            set { this._Department_ID = value; }
        }

        public long Employee_ID
        {
            get { return this._Employee_ID; }
            set { this._Employee_ID = value; }
        }

        public DateTime? CreateTime
        {
            get { return this._CreateTime; }
            set { this._CreateTime = value; }
        }

        public long BatchNumber_ID
        {
            get { return this._BatchNumber_ID; }
            set { this._BatchNumber_ID = value; }
        }

        public string ProductLink
        {
            get { return this._ProductLink; }
            set { this._ProductLink = value; }
        }

        public long Routing_ID
        {
            get { return this._Routing_ID; }
            set { this._Routing_ID = value; }
        }

        public long ProductShift_ID
        {
            get { return this._ProductShift_ID; }
            set { this._ProductShift_ID = value; }
        }

        public long Domain_ID
        {
            get { return this._Domain_ID; }
            set { this._Domain_ID = value; }
        }

        /// <summary>
        /// IsSend is a plain bool and starts as false on a new header.
        /// </summary>
        public bool IsSend
        {
            get { return this._IsSend; }
            set { this._IsSend = value; }
        }

        [DetailInfo(typeof(ProduceOutput_Detail))]
        public List<ProduceOutput_Detail> Details
        {
            // The getter returns the list created with the object, so Details is never null, an
            // output with no lines has an empty list, and lines are added to it rather than
            // assigned. DetailInfo names ProduceOutput_Detail as the element type.
            get { return this.mDetails; }
        }

        /// <summary>
        /// Created with the object and never reassigned in this class.
        /// </summary>
        List<ProduceOutput_Detail> mDetails = new List<ProduceOutput_Detail>();

    }

    /// <summary>
    /// Because it neither derives from Base nor overrides TableName, this class carries values
    /// without naming a table. It mixes header values with line values, e.g. Goods_ID and
    /// MainNumber next to Employee_ID and CreateTime.
    /// </summary>
    public class ProduceOutputData
    {

        /// <summary>
        /// ProduceOutput_ID is a non-nullable long, so an object built without it reads 0.
        /// </summary>
        private long _ProduceOutput_ID;
        private long _AccountingUnit_ID;
        private long _Department_ID;
        private long _Employee_ID;
        private DateTime? _CreateTime;
        private long _BatchNumber_ID;
        private string _ProductLink;
        /// <summary>
        /// RoadMap_ID appears here although ProduceOutput has no such field; it is a non-nullable
        /// long defaulting to 0.
        /// </summary>
        private long _RoadMap_ID;
        private long _Routing_ID;
        private long _ProductShift_ID;
        private long _Domain_ID;
        private bool _IsSend;
        /// <summary>
        /// The line-level values Goods_ID, MainNumber, Times, OutGoodsNum and OutGoods_ID are all
        /// nullable, so an object without goods data holds them as null.
        /// </summary>
        private long? _Goods_ID;
        private decimal? _MainNumber;
        private decimal? _Times;
        private decimal? _OutGoodsNum;
        private long? _OutGoods_ID;
        /// <summary>
        /// ProductDate is nullable and separate from CreateTime, so each date can be set or left
        /// null on its own.
        /// </summary>
        private DateTime? _ProductDate;

        /// <summary>
        /// ProduceOutput_ID
        /// </summary>
        public long ProduceOutput_ID
        {
            get { return this._ProduceOutput_ID; }
            set { this._ProduceOutput_ID = value; }
        }

        /// <summary>
        /// AccountingUnit_ID
        /// </summary>
        public long AccountingUnit_ID
        {
            get { return this._AccountingUnit_ID; }
            set { this._AccountingUnit_ID = value; }
        }

        /// <summary>
        /// Department_ID
        /// </summary>
        public long Department_ID
        {
            get { return this._Department_ID; }
            set { this._Department_ID = value; }
        }

        /// <summary>
        /// Employee_ID
        /// </summary>
        public long Employee_ID
        {
            get { return this._Employee_ID; }
            set { this._Employee_ID = value; }
        }

        /// <summary>
        /// CreateTime
        /// </summary>
        public DateTime? CreateTime
        {
            get { return this._CreateTime; }
            set { this._CreateTime = value; }
        }

        /// <summary>
        /// BatchNumber_ID
        /// </summary>
        public long BatchNumber_ID
        {
            get { return this._BatchNumber_ID; }
            set { this._BatchNumber_ID = value; }
        }

        /// <summary>
        /// 生产流程
        /// </summary>
        public string ProductLink
        {
            get { return this._ProductLink; }
            set { this._ProductLink = value; }
        }

        /// <summary>
        /// RoadMap_ID
        /// </summary>
        public long RoadMap_ID
        {
            get { return this._RoadMap_ID; }
            set { this._RoadMap_ID = value; }
        }

        /// <summary>
        /// Routing_ID
        /// </summary>
        public long Routing_ID
        {
            get { return this._Routing_ID; }
            set { this._Routing_ID = value; }
        }

        /// <summary>
        /// ProductShift_ID
        /// </summary>
        public long ProductShift_ID
        {
            get { return this._ProductShift_ID; }
            set { this._ProductShift_ID = value; }
        }

        /// <summary>
        /// Domain_ID
        /// </summary>
        public long Domain_ID
        {
            get { return this._Domain_ID; }
            set { this._Domain_ID = value; }
        }

        /// <summary>
        /// IsSend
        /// </summary>
        public bool IsSend
        {
            get { return this._IsSend; }
            set { this._IsSend = value; }
        }

        /// <summary>
        /// Goods_ID
        /// </summary>
        public long? Goods_ID
        {
            get { return this._Goods_ID; }
            set { this._Goods_ID = value; }
        }

        /// <summary>
        /// MainNumber
        /// </summary>
        public decimal? MainNumber
        {
            // MainNumber is named differently from the Number field on ProduceIntake_Detail, so
            // code copying between the two cannot rely on matching names.
            get { return this._MainNumber; }
            set { this._MainNumber = value; }
        }

        /// <summary>
        /// Times
        /// </summary>
        public decimal? Times
        {
            get { return this._Times; }
            set { this._Times = value; }
        }

        /// <summary>
        /// OutGoodsNum
        /// </summary>
        public decimal? OutGoodsNum
        {
            get { return this._OutGoodsNum; }
            set { this._OutGoodsNum = value; }
        }

        /// <summary>
        /// OutGoods_ID
        /// </summary>
        public long? OutGoods_ID
        {
            // OutGoods_ID and OutGoodsNum mirror the same-named nullable fields on ProduceIntake.
            get { return this._OutGoods_ID; }
            set { this._OutGoods_ID = value; }
        }

        public DateTime? ProductDate
        {
            // Null here means no production date was recorded; nothing here defaults it from
            // CreateTime.
            get { return this._ProductDate; }
            set { this._ProductDate = value; }
        }
    }
}
