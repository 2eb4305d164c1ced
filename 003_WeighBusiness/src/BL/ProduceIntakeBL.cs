/*
 * Stores production intake documents, a header row in ProduceIntake plus detail rows in
 * Intake_Detail, reads them back and marks them as uploaded. Insert writes into a transaction the
 * caller has already opened on the supplied SqlHelperEx and leaves the commit to the caller.
 * Delete and UpdateIsSendByID open and finish their own transactions. IDs from
 * GetNotSendProduceIntakeID can be loaded with Load and, once uploaded, flagged with
 * UpdateIsSendByID.
 */
using System;
using System.Collections.Generic;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.BO;
using FireBirdUtil.SqlUtils;
using WeighBusiness.Utils;
using Utils.Datas;
using System.Collections;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 生产入库单BL
    /// </summary>
    public static class ProduceIntakeBL
    {
        /// <summary>
        /// The caller must have created a transaction on she and commits it after this returns. If
        /// any statement fails, the whole transaction, header included, is rolled back and an
        /// ApplicationException with the database message is thrown. Returning true is therefore
        /// the only result that does not throw.
        /// </summary>
        public static bool Insert(ProduceIntake intake, SqlHelperEx she)
        {
            string tableName = "ProduceIntake";

            string[] pkName = { "AccountingUnit_ID", "Department_ID", "Employee_ID", "CreateTime","BatchNumber_ID",
                                "ProductLink","Routing_ID","ProductShift_ID","Domain_ID","IsSend","OutGoods_ID","OutGoodsNum",
                                "InputType"};
            string[] pkValue = {intake.AccountingUnit_ID.ToString(), intake.Department_ID.ToString(),
                intake.Employee_ID.ToString(),intake.CreateTime.ToString(),intake.BatchNumber_ID.ToString(),
                intake.ProductLink,intake.Routing_ID.ToString(),intake.ProductShift_ID.ToString(),
                intake.Domain_ID.ToString(),intake.IsSend?"1":"0",
                DataTypeUtil.ToStringNullIfNull(intake.OutGoods_ID),
                DataTypeUtil.ToStringNullIfNull(intake.OutGoodsNum),
                intake.InputType.ToString()
                               };
            string sql = InsertUtil.GetInsertSql(tableName, pkName, pkValue);
            // An empty statement is rejected before anything runs, so nothing needs rolling back
            // at this point.
            if (string.IsNullOrEmpty(sql)) throw new ApplicationException("表头数据不允许为空");
            bool result;
            string returnMessage;
            she.ExecuteNonQuery(sql, out result, out returnMessage);
            if (!result)
            {
                she.Rollback();
                throw new ApplicationException(returnMessage);
            }
            // The ID just generated for the header is read back on the same helper and stored on
            // the intake, so both the detail rows and the caller refer to it.
            long id = she.GetCurrentID("ProduceIntake");
            intake.ID = id;
            List<string> detailSql = InsertDetailsSqls(intake.Details, id);
            if (detailSql.Count == 0)
            {
                return true;
            }
            else
            {
                foreach (string sqlStr in detailSql)
                {
                    she.ExecuteNonQuery(sqlStr, out result, out returnMessage);
                    if (!result)
                    {
                        she.Rollback();
                        throw new ApplicationException(returnMessage);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Builds one insert per detail with the header ID in the first column; no details gives an
        /// empty list, which Insert treats as success.
        /// </summary>
        static List<string> InsertDetailsSqls(List<ProduceIntake_Detail> details, long produceIntake_ID)
        {
            List<string> sqlList = new List<string>();
            if (details == null || details.Count == 0) return sqlList;
            string[] pkName = {
                                  "ProduceIntake_ID",
                                  "Goods_ID", 
                                  "Number",
                                  "Times",
                                  "ProductDate"
                              };
            foreach (ProduceIntake_Detail detail in details)
            {
                sqlList.Add(InsertUtil.GetInsertSql("Intake_Detail", pkName, GetValue(detail, produceIntake_ID)));
            }
            return sqlList;
        }

        /// <summary>
        /// Five values in the same order as the column names in InsertDetailsSqls; the two must
        /// change together.
        /// </summary>
        static string[] GetValue(ProduceIntake_Detail detail, long produceIntake_ID)
        {
            string[] value = new string[5];
            value[0] = produceIntake_ID.ToString();
            value[1] = DataTypeUtil.ToStringNullIfNull(detail.Goods_ID);
            value[2] = DataTypeUtil.ToStringNullIfNull(detail.Number);
            value[3] = DataTypeUtil.ToStringNullIfNull(detail.Times);
            value[4] = DataTypeUtil.ToStringNullIfNull(detail.ProductDate);
            return value;
        }

        /// <summary>
        /// Returns null when no header is stored; otherwise appends the stored details to
        /// intake.Details, which must already be a non-null list.
        /// </summary>
        public static ProduceIntake Load(long id)
        {
            ProduceIntake intake = LocalQueryUtil.GetLocalProduceIntakeHead(id);
            if (intake == null) return intake;
            IList<ProduceIntake_Detail> details = LocalQueryUtil.GetLocalProduceIntakeDetails(id);
            if (details == null || details.Count == 0) return intake;
            foreach (ProduceIntake_Detail detail in details)
            {
                intake.Details.Add(detail);
            }
            return intake;
        }

        /// <summary>
        /// 更新生产入库单上传成功后
        /// </summary>
        /// <param name="id"></param>
        public static void UpdateIsSendByID(long id)
        {
            string sql = string.Format("update ProduceIntake set IsSend = 1 where ID ={0}", id);
            bool isSuccess = true;
            // A failed update is rolled back and the method returns without telling the caller.
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sql, out isSuccess);
                if (!isSuccess)
                {
                    she.Rollback();
                    return;
                }
                else
                {
                    she.Commit();
                }
            }

        }

        public static List<long> GetNotSendProduceIntakeID()
        {
            return LocalQueryUtil.GetNotSendProduceIntakeID();
        }

        /// <summary>
        /// 执行一次SQL语句（单条）
        /// </summary>
        /// <returns>如果执行失败则返回false；成功则返回true</returns>
        private static bool ExcuteSql(string sql)
        {
            bool result;
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sql, out result);
                if (!result) she.Rollback();
                else she.Commit();
            }
            return result;
        }

        public static void Delete(long ID)
        {
            // Details are deleted before the header in one transaction. If the first delete fails
            // the header delete is skipped and everything is rolled back, so a header is never
            // removed while its details remain.
            string sqlD1 = SqlUtil.GetDeleteSql("Intake_Detail", "where ProduceIntake_ID=" + ID);
            string sqlD2 = SqlUtil.GetDeleteSql("ProduceIntake", "where ID=" + ID);
            bool result;
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sqlD1, out result);
                if (!result)
                {
                    she.Rollback();
                }
                else
                {
                    she.ExecuteNonQuery(sqlD2, out result);
                    if (!result)
                    {
                        she.Rollback();
                    }
                    else
                    {
                        she.Commit();
                    }
                }
            }
        }

    }
}
