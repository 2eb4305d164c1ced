/*
 * Models an intake entry as a header, ProduceIntake, plus a list of ProduceIntake_Detail lines.
 * The header holds account, department, employee, batch, route, shift and domain IDs and a send
 * flag; each line holds goods, number, times and production date. The header maps to
 * "ProduceIntake" and each line to "Intake_Detail". A line refers back through ProduceIntake_ID,
 * which these classes never fill from the header, so it stays 0 unless set.
 */
using System;
using System.Collections.Generic;
using Utils.Attributes;
using WeighBusiness.Utils;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 投入类型数据
    /// </summary>
    public class ProduceIntake : Base
    {
        /// <summary>
        /// The ID fields are non-nullable longs that read 0 until assigned, while CreateTime,
        /// OutGoods_ID, OutGoodsNum and InputType are nullable and read null.
        /// </summary>
        private long _AccountingUnit_ID;
        private long _Department_ID;
        private long _Employee_ID;
        private DateTime? _CreateTime;
        private long _BatchNumber_ID;
        /// <summary>
        /// ProductLink is the only string on the header and may be null.
        /// </summary>
        private string _ProductLink;
        private long _Routing_ID;
        private long _ProductShift_ID;
        private long _Domain_ID;
        /// <summary>
        /// IsSend is a plain bool, so a new header starts with false rather than an unknown state.
        /// </summary>
        private bool _IsSend;
        private long _RoadMap_ID;
        private long? _OutGoods_ID;
        private decimal? _OutGoodsNum;
        /// <summary>
        /// The InputType property shares the name of its own type, which C# allows; null means the
        /// type is unset.
        /// </summary>
        private InputType? _InputType;
        public override string TableName
        {
            get { return "ProduceIntake"; }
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

        public bool IsSend
        {
            get { return this._IsSend; }
            set { this._IsSend = value; }
        }

        public long RoadMap_ID
        {
            get { return this._RoadMap_ID; }
            set { this._RoadMap_ID = value; }
        }
        /// <summary>
        /// 问题产品ID
        /// </summary>
        public long? OutGoods_ID
        {
            get { return this._OutGoods_ID; }
            set { this._OutGoods_ID = value; }
        }

        public decimal? OutGoodsNum
        {
            get { return this._OutGoodsNum; }
            set { this._OutGoodsNum = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public InputType? InputType
        {
            get { return this._InputType; }
            set { this._InputType = value; }
        }

        /// <summary>
        /// 小类明细
        /// </summary>
        [DetailInfo(typeof(ProduceIntake_Detail))]
        public List<ProduceIntake_Detail> Details
        {
            // The getter returns the list created with the object, so Details is never null and
            // callers add lines to it rather than replace it. The DetailInfo attribute names
            // ProduceIntake_Detail as the element type.
            get { return this.mDetails; }
        }

        /// <summary>
        /// Initialised at construction, so an intake with no lines has an empty list, not null.
        /// </summary>
        List<ProduceIntake_Detail> mDetails = new List<ProduceIntake_Detail>();
    }

    /// <summary>
    /// 投入明细
    /// </summary>
    public class ProduceIntake_Detail : Base
    {

        /// <summary>
        /// ProduceIntake_ID is a non-nullable long, so a line not yet linked to a header reads 0.
        /// The goods, number, times and date fields are nullable and read null until set.
        /// </summary>
        private long _ProduceIntake_ID;
        private long? _Goods_ID;
        private decimal? _Number;
        private decimal? _Times;
        private DateTime? _ProductDate;

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            // The detail table name "Intake_Detail" is a literal and does not follow the class
            // name.
            get { return "Intake_Detail"; }
        }

        /// <summary>
        /// ProduceIntake_ID
        /// </summary>
        public long ProduceIntake_ID
        {
            get { return this._ProduceIntake_ID; }
            set { this._ProduceIntake_ID = value; }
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
        /// Number
        /// </summary>
        public decimal? Number
        {
            get { return this._Number; }
            set { this._Number = value; }
        }

        /// <summary>
        /// Times
        /// </summary>
        public decimal? Times
        {
            get { return this._Times; }
            set { this._Times = value; }
        }

        public DateTime? ProductDate
        {
            get { return this._ProductDate; }
            set { this._ProductDate = value; }
        }
    }
}
