/*
 * Entity for the UnFinishBatch table, recording a product batch string, its LegType and an integer
 * State.
 */
using WeighBusiness.Utils;

namespace WeighBusiness.BO
{
    public class UnfinishedBatch : Base
    {
        public override string TableName
        {
            get { return "UnFinishBatch"; }
        }

        public string ProductBatch { get; set; }

        public LegType LegType { get; set; }

        public int State { get; set; }
    }
}
