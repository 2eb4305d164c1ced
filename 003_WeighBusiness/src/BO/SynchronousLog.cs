/*
 * Entity for the T_SL table, whose short bill type, terminal and remote bill IDs and message match
 * the columns CreateSynchronousLogTable declares.
 */
namespace WeighBusiness.BO
{
    public class SynchronousLog : Base
    {
        public override string TableName
        {
            get { return "T_SL"; }
        }

        public short BillTypeID { get; set; }

        public long TerminalBillID { get; set; }

        public long RemoteBillID { get; set; }

        public string SynchronousMessage { get; set; }
    }
}
