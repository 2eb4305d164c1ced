/*
 * Holds one line of a butcher detail as a data object. Only the finished and remaining quantities
 * announce their changes through PropertyChanged, so listeners such as bound controls can refresh
 * when those two values are updated. The other properties are plain auto-properties that raise no
 * notification.
 */
using System.ComponentModel;
using WeighBusiness.BO;

namespace WeighBusiness.BL
{
    public class ButcherDetailData: INotifyPropertyChanged
    {
        #region 属性
        /// <summary>
        /// 明细ID
        /// </summary>
        public long DetailID { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public long Goods_ID { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Goods_Name { get; set; }
        /// <summary>
        /// 商品规格
        /// </summary>
        public string Goods_Spec { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Goods_MainUnit { get; set; }
        /// <summary>
        /// 计划生产数量
        /// </summary>
        public decimal? PlanNumber { get; set; }
        /// <summary>
        /// 完成数量
        /// </summary>
        private decimal? mFinishNum;
        /// <summary>
        /// Setting FinishNum stores the value first and then raises PropertyChanged with the name
        /// "FinishNum", so a handler that reads the property sees the new value.
        /// </summary>
        public decimal? FinishNum
        {
            get
            {
                return mFinishNum;
            }
            set
            {
                mFinishNum = value;
                // The null check skips raising when nobody has subscribed; the event is raised
                // even when the new value equals the old one.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FinishNum"));
                }
            }

        }
        /// <summary>
        /// 剩余数量
        /// </summary>
        private decimal? mSurplusNum;
        public decimal? SurplusNum
        {
            get
            {
                return mSurplusNum;
            }
            set
            {
                mSurplusNum = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SurplusNum"));
                }
            }

        }
        /// <summary>
        /// 调往车间
        /// </summary>
        public string Department_Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
