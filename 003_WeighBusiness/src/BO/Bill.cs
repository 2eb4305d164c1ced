/*
 * Adds an approval flag to Entity, false by default, so a bill carries both a row version and an
 * approved state.
 */
using Utils.Datas;
using WeighBusiness.Utils;

namespace WeighBusiness.BO
{
    public abstract class Bill : Entity
    {
        #region properties

        private bool mIsChecked = false;
        /// <summary>
        /// 是否已经审核
        /// </summary>
        public bool IsChecked
        {
            get { return mIsChecked; }
            set { mIsChecked = value; }
        }

        #endregion
    }


}
