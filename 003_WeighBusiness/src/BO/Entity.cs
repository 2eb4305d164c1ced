/*
 * Adds an int RowVersion counter, starting at 0, to Base and marks entities as serializable.
 */
using System;

namespace WeighBusiness.BO
{
    [Serializable]
    public abstract class Entity : Base
    {
        #region properties

        private int _rowVersion;
        public int RowVersion
        {
            get { return _rowVersion; }
            set { _rowVersion = value; }
        }

        #endregion
    }
}
