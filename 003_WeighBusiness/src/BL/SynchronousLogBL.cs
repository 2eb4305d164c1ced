/*
 * Stores synchronization log records in table T_SL and looks them up by bill type and terminal
 * bill ID. Insert avoids duplicate rows. A record that already has an ID goes straight to Update.
 * A record matching an existing bill pair takes that row's ID and is updated only if some field
 * differs. Only a new pair is inserted. Update reloads the stored row and writes just the columns
 * that GetNeedUpdateItems reports as changed, and all reads go through SynchronousLogQueryUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;

namespace WeighBusiness.BL
{
    public class SynchronousLogBL
    {
        /// <summary>
        /// 保存记录
        /// </summary>
        public static bool Insert(SynchronousLog dmo)
        {
            if (dmo.ID > 0)//说明进来已经存在
                return Update(dmo);
            var log = GetSynchronousDmoFromBillID(dmo.BillTypeID, dmo.TerminalBillID);
            if (log != null)//数据库里已经存在就不必再插入
            {
                dmo.ID = log.ID;
                // Comparing with the stored row first means an unchanged record costs no write and
                // returns true.
                if (GetNeedUpdateItems(dmo, log).Count == 0) return true;//没有修改
                return Update(dmo);//需要保存消息
            }
            var tableName = "T_SL";
            string[] columns = { "BillTypeID", "TerminalBillID", "RemoteBillID", "SynchronousMessage" };
            string[] values ={
                            dmo.BillTypeID.ToString(),
                            dmo.TerminalBillID.ToString(),
                            dmo.RemoteBillID.ToString(),
                            dmo.SynchronousMessage,
                        };
            var tempSql = InsertUtil.GetInsertSql(tableName, columns, values);
            // An empty statement counts as success rather than failure.
            if (string.IsNullOrEmpty(tempSql))//没有数据需要插入
            {
                return true;
            }
            return SqlHelperEx.DoExecuteNonQuery(tempSql);
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        public static bool Update(SynchronousLog dmo)
        {
            // Update raises ApplicationException when the built statement is empty. A caller that
            // passes an already stored ID with unchanged fields therefore gets an exception, not
            // true.
            var local = Load(dmo.ID);
            var updateColumns = GetNeedUpdateItems(dmo, local);
            // The array alternates column name and new value, in the order GetNeedUpdateItems
            // built it.
            var tempSql = UpdateUtil.GetUpdateString("T_SL", "ID", dmo.ID.ToString(), updateColumns.ToArray());
            if (string.IsNullOrEmpty(tempSql))
                throw new ApplicationException("没有修改！");
            return SqlHelperEx.DoExecuteNonQuery(tempSql);
        }
        public static bool Delete(long id)
        {
            // The id is matched against TerminalBillID, not the row's ID, so rows of any bill type
            // with that terminal bill ID are removed.
            var tempSql = DeleteUtil.GetDeleteString("T_SL", "TerminalBillID", new string[] { id.ToString() });
            return SqlHelperEx.DoExecuteNonQuery(tempSql);
        }

        /// <summary>
        /// 加载本地日志
        /// </summary>
        private static SynchronousLog Load(long id)
        {
            return SynchronousLogQueryUtil.GetLocalSynchronousLog(id);
        }
        /// <summary>
        /// 获取本地单据对应的同步记录
        /// </summary>
        public static SynchronousLog GetSynchronousDmoFromBillID(short billTypeID, long terminalBillID)
        {
            return SynchronousLogQueryUtil.GetLocalSynchronousLogFromBillID(billTypeID, terminalBillID);
        }    
        /// <summary>
        /// 获取需要更新的集合
        /// </summary>
        private static IList<string> GetNeedUpdateItems(SynchronousLog sl, SynchronousLog oldSl)
        {
            // Adds a column name followed by its new value for each of the four fields that
            // differ. For example, if only RemoteBillID changed to 42, the result is
            // ["RemoteBillID", "42"].
            IList<string> list = new List<string>();
            if (sl.BillTypeID != oldSl.BillTypeID)
            {
                list.Add("BillTypeID");
                list.Add(sl.BillTypeID.ToString());
            }

            if (sl.TerminalBillID != oldSl.TerminalBillID)
            {
                list.Add("TerminalBillID");
                list.Add(sl.TerminalBillID.ToString());
            }

            if (sl.RemoteBillID != oldSl.RemoteBillID)
            {
                list.Add("RemoteBillID");
                list.Add(sl.RemoteBillID.ToString());
            }

            if (sl.SynchronousMessage != oldSl.SynchronousMessage)
            {
                list.Add("SynchronousMessage");
                list.Add(sl.SynchronousMessage);
            }
            return list;
        }

        /// <summary>
        /// 获取本地单据类型对应的未同步的集合
        /// </summary>
        public static long[] GetAllNotSynchronousDmo(short billTypeID)
        {
            return SynchronousLogQueryUtil.GetAllNotSynchronousBillIDs(billTypeID);
        }
  
    }
}
