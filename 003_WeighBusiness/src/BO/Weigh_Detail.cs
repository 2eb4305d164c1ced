/*
 * Models one weighing row in table "T_W_D", with an optional weight and an optional weigh time.
 * Local_Weigh_ID ties the row to its parent Weigh; this class does not check that a parent with
 * that ID exists.
 */
using System;
using Utils.Attributes;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 称重_Detail
    /// </summary>
    public class Weigh_Detail : Base
    {
        public Weigh_Detail()
        {
        }

        public override string TableName
        {
            get
            {
                return "T_W_D";
            }
        }

        /// <summary>
        /// 所属称重 Local ID
        /// </summary>
        public long Local_Weigh_ID
        {
            get
            {
                return this._Local_Weigh_ID;
            }
            set
            {
                // A plain long, so it reads 0 until assigned, and any value is accepted.
                this._Local_Weigh_ID = value;
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public decimal? Weight
        {
            get
            {
                return this._Weight;
            }
            set
            {
                this._Weight = value;
            }
        }

        /// <summary>
        /// 称重时间
        /// </summary>
        public DateTime? WeighTime
        {
            get
            {
                return this._WeighTime;
            }
            set
            {
                // Unlike Weigh.CreateDateTime, no default is filled in here, so it stays null
                // unless set.
                this._WeighTime = value;
            }
        }

        private long _Local_Weigh_ID;
        private decimal? _Weight;
        private DateTime? _WeighTime;
    }
}
