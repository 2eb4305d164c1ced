/*
 * Adds a Name property to Base for named records, while TableName stays abstract for subclasses.
 */
namespace WeighBusiness.BO
{
    public abstract class BaseInfo : Base
    {
        #region 构造函数

        #endregion

        #region 属性

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion
    }
}
