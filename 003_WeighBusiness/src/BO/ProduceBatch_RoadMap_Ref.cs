/*
 * Links one production batch ID to one route ID as a pair of longs, mapped to a table named
 * "FishRoad" rather than the class name.
 */
namespace WeighBusiness.BO
{
    /// <summary>
    /// 生产批次对应路线关系
    /// </summary>
    public class ProduceBatch_RoadMap_Ref : Base
    {

        /// <summary>
        /// Both IDs are non-nullable and default to 0, so an unset link reads as batch 0 and route
        /// 0.
        /// </summary>
        private long _ProduceBatch_ID;
        private long _RoadMap_ID;

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "FishRoad"; }
        }

        /// <summary>
        /// ProduceBatch_ID
        /// </summary>
        public long ProduceBatch_ID
        {
            get { return this._ProduceBatch_ID; }
            set { this._ProduceBatch_ID = value; }
        }

        /// <summary>
        /// RoadMap_ID
        /// </summary>
        public long RoadMap_ID
        {
            get { return this._RoadMap_ID; }
            set { this._RoadMap_ID = value; }
        }
    }
}
