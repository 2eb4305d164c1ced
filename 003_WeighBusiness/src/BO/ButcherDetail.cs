/*
 * Plain data holders for the lines of a production plan and for the finished quantity recorded
 * against each line, mapped to tables ButcherDetail and ButcherFiniNum. ButcherDetail stores the
 * goods' code, name, spec and main unit as text next to Goods_ID, together with the planned
 * amount, a finish flag, a department name and a remark. ButcherDetailFinishNum repeats DetailID
 * and Goods_ID and adds the finished amount with its own finish flag. Both keep DetailID separate
 * from the ID inherited from Base.
 */
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;

namespace WeighBusiness.BO
{
    /// <summary>
    /// 生产计划的明细
    /// </summary>
    public class ButcherDetail : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "ButcherDetail"; }
        }

        private long productPlan_ID;
        public long ProductPlan_ID
        {
            get { return productPlan_ID; }
            set { productPlan_ID = value; }
        }

        /// <summary>
        /// Same field name as in ButcherDetailFinishNum, but distinct from the inherited ID.
        /// </summary>
        private long detailID;
        public long DetailID
        {
            get { return detailID; }
            set { detailID = value; }
        }

        private string goods_Code;
        public string Goods_Code
        {
            get { return goods_Code; }
            set { goods_Code = value; }
        }

        private string goods_Name;
        public string Goods_Name
        {
            get { return goods_Name; }
            set { goods_Name = value; }
        }

        private string goods_Spec;
        public string Goods_Spec
        {
            get { return goods_Spec; }
            set { goods_Spec = value; }
        }

        private string goods_MainUnit;
        public string Goods_MainUnit
        {
            get { return goods_MainUnit; }
            set { goods_MainUnit = value; }
        }

        private long goods_ID;
        public long Goods_ID
        {
            get { return goods_ID; }
            set { goods_ID = value; }
        }

        /// <summary>
        /// Nullable, so a line without a planned amount reads as null rather than 0.
        /// </summary>
        private decimal? planNumber;
        public decimal? PlanNumber
        {
            get { return planNumber; }
            set { planNumber = value; }
        }

        /// <summary>
        /// A stored flag; nothing in this class derives it from the planned or finished amounts.
        /// </summary>
        private bool isFinish;
        public bool IsFinish
        {
            get { return isFinish; }
            set { isFinish = value; }
        }

        private string department_Name;
        public string Department_Name
        {
            get { return department_Name; }
            set { department_Name = value; }
        }

        private string remark;
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        #endregion
    }

    /// <summary>
    /// 生产计划明细与完成数量的中间表
    /// </summary>
    public class ButcherDetailFinishNum : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        public override string TableName
        {
            get { return "ButcherFiniNum"; }
        }

        private long detailID;
        public long DetailID
        {
            get { return detailID; }
            set { detailID = value; }
        }

        private long goods_ID;
        public long Goods_ID
        {
            get { return goods_ID; }
            set { goods_ID = value; }
        }

        /// <summary>
        /// Nullable, so "nothing recorded yet" stays distinguishable from a finished amount of 0.
        /// </summary>
        private decimal? finishNumber;
        public decimal? FinishNumber
        {
            get { return finishNumber; }
            set { finishNumber = value; }
        }

        private bool isFinish;
        public bool IsFinish
        {
            get { return isFinish; }
            set { isFinish = value; }
        }

        #endregion
    }
}
