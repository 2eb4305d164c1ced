/*
 * Reads the local synchronization log table, which links a terminal bill to its remote bill by
 * bill type. Each query is built by appending numeric arguments to SQL text, run through
 * SqlHelperEx.DoQuery, and the first row or every row is mapped with the GetShortNum, GetLongNum
 * and ToStringEmptyIfNull conversions. A log whose RemoteBillID is below 1 has not yet been
 * matched to a remote bill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utils.Datas;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.Utils
{
    public class SynchronousLogQueryUtil
    {
        private const string selectHeadAndSynchronousLogSql = "select {0} o.ID,o.IsChecked,o.CreateDateTime,o.CarNumber,o.Number,o.HeadWeight,o.Remote_Weigh_ID,s.SynchronousMessage \r\nfrom {1} o left join {2} s on o.ID = s.terminalbillid \r\n{3} \r\norder by o.id desc";

        public static SynchronousLog GetLocalSynchronousLog(long id)
        {
            // FormatWith puts the table name into {0} before the id is appended.
            string sql = "select ID,BillTypeID,TerminalBillID,RemoteBillID,SynchronousMessage from {0} where ID = ".FormatWith(TableNames.同步日志) + id;
            DataTable table = SqlHelperEx.DoQuery(sql);
            // Returns null when no log has that ID.
            if (table.Rows.Count == 0)
                return null;
            SynchronousLog log = new SynchronousLog
                                     {
                                         ID = id,
                                         BillTypeID = table.Rows[0]["BillTypeID"].GetShortNum(),
                                         TerminalBillID = table.Rows[0]["TerminalBillID"].GetLongNum(),
                                         RemoteBillID = table.Rows[0]["RemoteBillID"].GetLongNum(),
                                         SynchronousMessage = table.Rows[0]["SynchronousMessage"].ToStringEmptyIfNull()
                                     };
            return log;
        }

        public static SynchronousLog GetLocalSynchronousLogFromBillID(short billTypeID, long terminalBillID)
        {
            // When one bill has several log rows, first 1 together with order by ID desc picks the
            // newest.
            string sql = "select first 1 ID,BillTypeID,TerminalBillID,RemoteBillID,SynchronousMessage from {0} where BillTypeID = ".FormatWith(TableNames.同步日志) + billTypeID + " and TerminalBillID = " + terminalBillID + " order by ID desc";
            DataTable table = SqlHelperEx.DoQuery(sql);
            if (table.Rows.Count == 0)
                return null;
            // Bill type and terminal bill ID are taken from the arguments, not from the row.
            SynchronousLog log = new SynchronousLog
            {
                ID = table.Rows[0]["ID"].GetLongNum(),
                BillTypeID = billTypeID,
                TerminalBillID = terminalBillID,
                RemoteBillID = table.Rows[0]["RemoteBillID"].GetLongNum(),
                SynchronousMessage = table.Rows[0]["SynchronousMessage"].ToStringEmptyIfNull()
            };
            return log;
        }

        public static long[] GetAllNotSynchronousBillIDs(short billTypeID)
        {
            // RemoteBillID is 0 when SynchronousUtil inserts a log, so these rows are still
            // unmatched. Ascending ID lists the oldest first.
            string sql = "select TerminalBillID from {0} where BillTypeID = ".FormatWith(TableNames.同步日志) + billTypeID + " and RemoteBillID < 1 order by ID";
            DataTable table = SqlHelperEx.DoQuery(sql);
            // Returns null instead of an empty array when nothing is pending, so callers must test
            // for null.
            if (table.Rows.Count == 0)
                return null;
            List<long> result = new List<long>();
            foreach (DataRow row in table.Rows)
            {
                result.Add(row["TerminalBillID"].GetLongNum());
            }

            return result.ToArray();
        }
    }
}
