/*
 * Root type of the record classes: each subclass names its table through TableName and shares a
 * virtual ID backed by a long field.
 */
using Utils.Datas;


namespace WeighBusiness.BO
{
    public abstract class Base
    {
        #region properties

        /// <summary>
        /// Table Name
        /// </summary>
        public abstract string TableName { get; }

        private long _id;
        public virtual long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion
    }
}
