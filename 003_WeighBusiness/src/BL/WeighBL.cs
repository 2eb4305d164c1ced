/*
 * Loads, saves, approves and unapproves weighing slips stored as a head row in T_W and detail rows
 * in T_W_D. Save sends a slip with ID 0 to Insert and any other slip to Update. Check and UnCheck
 * flip IsChecked and then write through Update directly. Update accepts the write only if the
 * object still has the RowVersion it was loaded with, compares the object against a fresh Load to
 * build head and detail SQL, and runs all of it in one transaction. After an approval or
 * unapproval commits, SynchronousUtil is told the slip's ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;
using WeighBusiness.Utils;

namespace WeighBusiness.BL
{
    /// <summary>
    /// Every member is static and works on the Weigh passed in, changing its ID, RowVersion,
    /// IsChecked or Remote_Weigh_ID in place.
    /// </summary>
    public class WeighBL
    {
        #region 数据库操作

        /// <summary>
        /// Returns null when no head row has the id. Otherwise it returns the head with its detail
        /// rows appended to Details, in the order GetLocalWeighDetails returns them.
        /// </summary>
        public static Weigh Load(long id)
        {
            Weigh weigh = LocalQueryUtil.GetLocalWeighHead(id);
            if (weigh == null) return weigh;
            IList<Weigh_Detail> details = LocalQueryUtil.GetLocalWeighDetails(id);
            if (details == null || details.Count == 0) return weigh;
            foreach (Weigh_Detail detail in details)
            {
                weigh.Details.Add(detail);
            }
            return weigh;
        }

        public static Weigh LoadLast()
        {
            // Reads the ID field of the last row in T_W. When the table has no row, a fresh Weigh
            // is returned instead of null.
            object id = LocalQueryUtil.GetLocalTableLastRowField("T_W", "ID");
            if (id == null) return new Weigh();
            return Load(DataTypeUtil.GetLongNum(id));
        }

        /// <summary>
        /// 检查是否能再审核，如果已审核则限制不能修改
        /// </summary>
        public static bool Save(Weigh weigh)
        {
            // An approved slip cannot be saved and has to be unapproved first. Check and UnCheck
            // call Update directly, so this guard does not block them.
            if (weigh.IsChecked) throw new ApplicationException("已审核，不允许修改");
            // ID 0 marks a slip that was never stored, and Insert fills in its ID from the
            // database. Any other ID, negative ones included, goes to Update.
            if (weigh.ID == 0) return Insert(weigh);
            else return Update(weigh);
        }

        public static bool Check(Weigh weigh)
        {
            // Approval is refused while EntityBL.EnsureStateSame returns false, so pending edits
            // have to be saved first.
            if (!EntityBL.EnsureStateSame(weigh)) throw new ApplicationException("请先保存修改！");
            // Approving a slip that is already approved reports success without writing anything
            // or notifying SynchronousUtil.
            if (weigh.IsChecked) return true;
            weigh.IsChecked = true;
            bool updated = false;
            try
            {
                updated = Update(weigh);
            }
            finally
            {
                // A failed write leaves the slip unapproved in memory, as it is in the database.
                if (!updated) weigh.IsChecked = false;
            }
            // The sync record is written outside the transaction, and only after the local update
            // has committed.
            if (updated)
                SynchronousUtil.InsertWeighSynchronous(weigh.ID);
            return updated;
        }

        /// <summary>
        /// DeleteRemoteWeigh is called with the linked Remote_Weigh_ID and returns a status, which
        /// ThrowDeleteErrorIfNeed then checks.
        /// </summary>
        public static bool UnCheck(Weigh weigh, Func<long, int> DeleteRemoteWeigh)
        {
            if (!EntityBL.EnsureStateSame(weigh)) throw new ApplicationException("界面显示的数据与实际值不符。请重新打开单据！");
            // Unapproving a slip that is not approved returns true, with no remote call and no
            // write.
            if (!weigh.IsChecked) return true;
            weigh.IsChecked = false;
            // The linked remote slip is deleted first. A status of 3, 4 or 5 throws before
            // anything is written locally.
            if (weigh.Remote_Weigh_ID != null)
            {
                int status = DeleteRemoteWeigh(weigh.Remote_Weigh_ID.Value);
                ThrowDeleteErrorIfNeed(status);
                // Clearing the link makes GetNeedUpdateItems write Remote_Weigh_ID as null in the
                // same head update as IsChecked.
                weigh.Remote_Weigh_ID = null;
            }

            bool updated = Update(weigh);
            if (updated)
                SynchronousUtil.DeleteWeighSynchronous(weigh.ID);
            return updated;
        }

        /// <summary>
        /// Only statuses 3, 4 and 5 throw, each with its own message; any other status returns
        /// quietly. For example, status 2 passes and status 4 throws.
        /// </summary>
        private static void ThrowDeleteErrorIfNeed(int status)
        {
            if (status < 3)
                return;
            if (status == 3)
                throw new ApplicationException("对应的系统称重单已审核");
            if (status == 4)
                throw new ApplicationException("对应的系统称重单已完毕");
            if (status == 5)
                throw new ApplicationException("删除对应的系统称重单失败！请重试！如果多次删除失败，请登录系统查看对应的单据");
        }

        /// <summary>
        /// 必须用新的RowVersion 来更新，必须会写回到weigh this
        /// </summary>
        public static bool Update(Weigh weigh)
        {
            // Optimistic check: the stored RowVersion must still equal the one loaded with this
            // object. Otherwise another edit came first.
            // A head row deleted since the slip was opened counts as changed too.
            Weigh oldWeigh = Load(weigh.ID);
            if (oldWeigh == null || oldWeigh.RowVersion != weigh.RowVersion) throw new ApplicationException("对象已经被更改，请重新打开");

            // The next version is written, and left on the object only once the write commits.
            // For example, 4 is read and 5 is stored.
            // Holds flat name/value pairs, such as ["IsChecked","True","RowVersion","5"].
            IList<string> fields = GetNeedUpdateItems(weigh, oldWeigh);
            //auto update RowVersion
            fields.Add("RowVersion"); fields.Add((weigh.RowVersion + 1).ToString());

            // fields always holds at least the RowVersion pair, so the head statement carries the
            // version bump even when no other column changed.
            string updateHeadSql = UpdateUtil.GetUpdateString("T_W", "ID", weigh.ID.ToString(),
                fields.ToArray());
            // All SQL is built before the transaction opens. If GetUpdateDetailsSql throws for a
            // missing detail, the update stops before any write.
            List<string> updateDetailsSql = GetUpdateDetailsSql(weigh, oldWeigh);
            List<string> insertDetailSqls = GetInsertDetailSqls(weigh);
            // Covers detail rows that are in oldWeigh but no longer in weigh.Details.
            string delDetailsSql = GetDeleteDetailSql(weigh, oldWeigh);


            bool result = true;
            // Statements run in this order: head, changed details, new details, removed details.
            // The first statement that reports failure rolls everything back, and the method
            // returns false with RowVersion left unchanged.
            using (SqlHelperEx ex = new SqlHelperEx())
            {
                ex.CreateTransaction();
                if (!string.IsNullOrEmpty(updateHeadSql))
                {
                    ex.ExecuteNonQuery(updateHeadSql, out result);
                    if (!result)
                    {
                        ex.Rollback();
                        return false ;
                    }
                }
                if (updateDetailsSql.Count > 0)
                {
                    foreach (var sql in updateDetailsSql)
                    {
                        // Empty entries are skipped instead of being executed.
                        if (string.IsNullOrEmpty(sql)) continue;
                        ex.ExecuteNonQuery(sql, out result);
                        if (!result)
                        {
                            ex.Rollback();
                            return false;
                        }
                    }
                }
                if (insertDetailSqls.Count > 0)
                {
                    foreach (var sql in insertDetailSqls)
                    {
                        if (string.IsNullOrEmpty(sql)) continue;
                        ex.ExecuteNonQuery(sql, out result);
                        if (!result)
                        {
                            ex.Rollback();
                            return false;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(delDetailsSql))
                {
                    ex.ExecuteNonQuery(delDetailsSql, out result);
                    if (!result)
                    {
                        ex.Rollback();
                        return false;
                    }
                }
                if (result)
                {
                    ex.Commit();
                    // Now equals the value written into the head row, so the next Update's check
                    // against a fresh Load passes.
                    weigh.RowVersion++;
                }
                else ex.Rollback();
            }
            return result;
        }

        private static bool Insert(Weigh weigh)
        {
            // A slip that already has an ID is updated instead of being inserted a second time.
            if (weigh.ID > 0) return Update(weigh);

            // A new slip is always stored with Remote_Weigh_ID null and RowVersion 1.
            // CreateDateTime must have a value, and it is written with its time of day.
            string saveHeadSql = InsertUtil.GetInsertSql("T_W",
                new string[]{"IsChecked","CreateDateTime","Car_ID",
                "CarNumber","Number","HeadWeight","Remote_Weigh_ID",
                "RowVersion"}, new string[]{
                    weigh.IsChecked.ToString(), weigh.CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), weigh.Car_ID.ToString(),
                    DataTypeUtil.ToStringNullIfNull(weigh.CarNumber), DataTypeUtil.ToStringNullIfNull(weigh.Number),
                    DataTypeUtil.ToStringNullIfNull(weigh.HeadWeight), "null", "1"});
            // An empty statement from InsertUtil is treated as missing head data, and it throws
            // before any connection is opened.
            if (string.IsNullOrEmpty(saveHeadSql))
                throw new ApplicationException("表头数据不允许为空");

            bool result = true;
            using (SqlHelperEx ex = new SqlHelperEx())
            {
                // The head and its details share one transaction, so a failed detail insert also
                // undoes the head insert.
                ex.CreateTransaction();
                ex.ExecuteNonQuery(saveHeadSql, out result);
                if (!result)
                {
                    ex.Rollback();return false;
                }
                // The new key is read inside the same transaction, right after the head insert,
                // and each detail's Local_Weigh_ID receives it.
                long id =ex.GetCurrentID("T_W");
                weigh.ID =id;
                // Matches the "1" written by the insert, so the first Update's optimistic check
                // finds the same version.
                weigh.RowVersion = 1;

                List<string> insertDetailSqls = InsertDetailsSqls(weigh.Details, id);
                // A slip without details commits the head row alone.
                if (insertDetailSqls.Count == 0)
                {
                    ex.Commit(); return true;
                }
                foreach (var sql in insertDetailSqls)
                {
                    ex.ExecuteNonQuery(sql, out result);
                    // The loop stops at the first failing detail, and the statements after it are
                    // not run.
                    if (!result) break;
                }
                if (!result)
                    ex.Rollback();
                else ex.Commit();
            }
            return result;

        }

        /// <summary>
        /// Builds one insert for every detail regardless of the detail's own ID, all pointing at
        /// weighID. Only Insert calls it, after the head's new key is known.
        /// </summary>
        private static List<string> InsertDetailsSqls(List<Weigh_Detail> details, long weighID)
        {
            List<string> list = new List<string>();
            if (details == null || details.Count == 0) return list;
            string[] fileds = new string[] { "Local_Weigh_ID",
                "Weight","WeighTime" };

            foreach (var detail in details)
            {
                list.Add(InsertUtil.GetInsertSql("T_W_D", fileds, GetValue(detail,weighID)));
            }
            return list;
        }

        /// <summary>
        /// The values follow the column order in InsertDetailsSqls: head ID, Weight, WeighTime.
        /// </summary>
        private static string[] GetValue(Weigh_Detail detail, long weighID)
        {
            return new string[] { weighID.ToString(), DataTypeUtil.ToStringNullIfNull(detail.Weight),
                DataTypeUtil.ToStringNullIfNull(detail.WeighTime) };
        }

        /// <summary>
        /// Each detail with a nonzero ID must still exist in oldWeigh; otherwise the whole update
        /// is refused with an exception.
        /// </summary>
        private static List<string> GetUpdateDetailsSql(Weigh weigh, Weigh oldWeigh)
        {
            List<string> list = new List<string>();
            foreach (var detail in weigh.Details)
            {
                if (detail.ID == 0) continue;
                Weigh_Detail old = GetDetail(oldWeigh.Details, detail.ID);
                if (old == null) throw new ApplicationException("更新的清单不存在。是否已经删除？请重新打开该单据");
                IList<string> fileds = GetNeedUpdateItems(detail, old);
                // Adds one statement for each stored detail even when none of its columns changed,
                // in which case the pair array is empty.
                list.Add(UpdateUtil.GetUpdateString("T_W_D", "ID", detail.ID.ToString(), fileds.ToArray()));
            }
            return list;
        }

        /// <summary>
        /// Details whose ID is not positive count as new and are inserted under the slip's existing
        /// ID.
        /// </summary>
        private static List<string> GetInsertDetailSqls(Weigh weigh)
        {
            List<string> list = new List<string>();
            foreach (var detail in weigh.Details)
            {
                if (detail.ID > 0) continue;
                list.Add(InsertUtil.GetInsertSql("T_W_D",
                    new string[]{"Local_Weigh_ID",
                "Weight","WeighTime"},
                new string[]{weigh.ID.ToString(), DataTypeUtil.ToStringNullIfNull(detail.Weight),
                DataTypeUtil.ToStringNullIfNull(detail.WeighTime)}));
            }
            return list;
        }

        /// <summary>
        /// Deletes every stored detail whose ID no longer appears in weigh.Details. For example,
        /// old IDs 7, 8, 9 against current 7, 9 and a new 0 give a delete for 8. When nothing was
        /// removed, an empty ID list goes to DeleteUtil.
        /// </summary>
        private static string GetDeleteDetailSql(Weigh weigh, Weigh oldWeigh)
        {
            List<string> delList = new List<string>();
            foreach (var old in oldWeigh.Details)
            {
                Weigh_Detail detail = GetDetail(weigh.Details, old.ID);
                if (detail == null) delList.Add(old.ID.ToString());
            }
            return DeleteUtil.GetDeleteString("T_W_D", "ID", delList.ToArray());
        }

        /// <summary>
        /// Returns flat name/value pairs for head columns whose value differs from oldWeigh only.
        /// An empty list means no head column changed.
        /// </summary>
        private static IList<string> GetNeedUpdateItems(Weigh weigh, Weigh oldWeigh)
        {
            IList<string> fileds = new List<string>();

            if (weigh.IsChecked != oldWeigh.IsChecked)
            {
                fileds.Add("IsChecked"); fileds.Add(weigh.IsChecked.ToString());
            }
            if (weigh.CreateDateTime != oldWeigh.CreateDateTime)
            {
                fileds.Add("CreateDateTime"); fileds.Add(weigh.CreateDateTime.ToString());
            }
            if (weigh.Car_ID != oldWeigh.Car_ID)
            {
                fileds.Add("Car_ID"); fileds.Add(weigh.Car_ID.ToString());
            }
            if (weigh.CarNumber != oldWeigh.CarNumber)
            {
                fileds.Add("CarNumber"); fileds.Add(DataTypeUtil.ToStringNullIfNull(weigh.CarNumber));
            }
            if (weigh.Number != oldWeigh.Number)
            {
                fileds.Add("Number"); fileds.Add(DataTypeUtil.ToStringNullIfNull (weigh.Number));
            }
            if (weigh.HeadWeight != oldWeigh.HeadWeight)
            {
                fileds.Add("HeadWeight"); fileds.Add(DataTypeUtil.ToStringNullIfNull(weigh.HeadWeight));
            }
            if (weigh.Remote_Weigh_ID != oldWeigh.Remote_Weigh_ID)
            {
                fileds.Add("Remote_Weigh_ID");
                // A cleared link is written as the literal null, and a set link as its number.
                fileds.Add(weigh.Remote_Weigh_ID == null ? "null" : (weigh.Remote_Weigh_ID ?? 0).ToString());
            }

            return fileds;
        }

        /// <summary>
        /// Uses the same pairing as the head version, but compares only Weight and WeighTime.
        /// </summary>
        private static IList<string> GetNeedUpdateItems(Weigh_Detail detail, Weigh_Detail oldDetail)
        {
            IList<string> list = new List<string>();
            if (detail.Weight != oldDetail.Weight)
            {
                list.Add("Weight"); list.Add(DataTypeUtil.ToStringNullIfNull(detail.Weight));
            }
            if (detail.WeighTime != oldDetail.WeighTime)
            {
                list.Add("WeighTime"); list.Add(DataTypeUtil.ToStringNullIfNull(detail.WeighTime));
            }
            return list;
        }

        /// <summary>
        /// Linear search that returns the first detail with the given ID, or null when none
        /// matches.
        /// </summary>
        private static Weigh_Detail GetDetail(List<Weigh_Detail> details, long detailID)
        {
            foreach (var detail in details)
            {
                if (detail.ID == detailID) return detail;
            }
            return null;
        }

        #endregion
    }
}
