/*
 * Entity for the WeightInfo table describing one weighing record: weights, goods and batch
 * details, creation time, and optional output and detail IDs. It implements INotifyPropertyChanged
 * so a bound view can follow row selection. Only IsSelected raises the event, so changing any
 * other property does not update bindings.
 */
using System;
using System.ComponentModel;
using FireBirdUtil.DataTypes;
using FireBirdUtil.SqlHelpers;

namespace WeighBusiness.BO
{
    public class WeightInfo : Base, INotifyPropertyChanged
    {
        public override string TableName
        {
            get { return "WeightInfo"; }
        }

        /// <summary>
        /// 称重重量，对应实际秤显示数据
        /// </summary>
        public decimal Weight { get; set; }

        /// <summary>
        /// 扣重，与称重重量关系：Weight = NetWeight + SubWeight
        /// </summary>
        public decimal? SubWeight { get; set; }

        /// <summary>
        /// 客户实际称重重量 与 称重重量有关系：
        /// 如果摘要SumID 为null 那么 Weight = NetWeight + SubWeight
        /// </summary>
        public decimal? NetWeight{ get; set; }

        public decimal? SecondNum { get; set; }

        public DateTime CreateTime { get; set; }

        public long Goods_ID { get; set; }

        public string ProductBatch { get; set; }

        public long? Output_ID { get; set; }

        private bool IsSend { get; set; }

        public string Goods_Name { get; set; }

        public string Goods_Spec { get; set; }

        /// <summary>
        /// 序号仅仅记录 计算最后表头的重量
        /// </summary>
        public int Number { get; set; }

        #region 表身显示

        public long? ButcDetailID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing field for IsSelected, starting false so that new records begin unselected.
        /// </summary>
        private bool mIsSelected = false;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one,
                // so handlers can run when nothing has changed.
                mIsSelected = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }
        #endregion

    }
}
