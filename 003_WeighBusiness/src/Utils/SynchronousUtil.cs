/*
 * Wraps SynchronousLogBL for weighing bills. A log entry is inserted with RemoteBillID 0 for a
 * terminal weigh record, and is later updated with the remote ID and an optional message. Entries
 * still without a remote ID are listed through GetAllNotSynchronousWeighIDs. Every call uses
 * Weigh.BillTypeID as the bill type.
 */
using WeighBusiness.BL;
using WeighBusiness.BO;

namespace WeighBusiness.Utils
{
    public static class SynchronousUtil
    {

        #region 称重业务
        public static bool InsertWeighSynchronous(long terminalWeighID)
        {
            return SynchronousLogBL.Insert(new SynchronousLog
            {
                BillTypeID = Weigh.BillTypeID,
                TerminalBillID = terminalWeighID,
                RemoteBillID = 0
            });
        }
        public static bool DeleteWeighSynchronous(long terminalWeighID)
        {
            return SynchronousLogBL.Delete(terminalWeighID);
        }
        public static bool UpdateWeighSynchronous(long terminalWeighID, long remoteWeighID, string synchronousMessage)
        {
            SynchronousLog log = SynchronousLogBL.GetSynchronousDmoFromBillID(Weigh.BillTypeID, terminalWeighID);
            log.RemoteBillID = remoteWeighID;
            // An empty message keeps the message already stored on the log.
            if (!string.IsNullOrEmpty(synchronousMessage))
                log.SynchronousMessage = synchronousMessage;
            return SynchronousLogBL.Update(log);
        }
        public static long[] GetAllNotSynchronousWeighIDs()
        {
            return SynchronousLogBL.GetAllNotSynchronousDmo(Weigh.BillTypeID);
        }
        #endregion 称重业务
    }
}
