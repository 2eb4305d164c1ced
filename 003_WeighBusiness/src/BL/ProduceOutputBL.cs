/*
 * Stores production output documents, a header row in ProduceOutput plus detail rows in
 * Output_Detail, reads them back and marks them as uploaded. It can also ask the server for a
 * batch's goods total. Insert works inside a transaction the caller opened on the supplied
 * SqlHelperEx and leaves the commit to the caller; UpdateIsSendByID opens and commits its own.
 * Load rebuilds a document from the local header and detail queries.
 */
using System;
using System.Collections.Generic;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.BO;
using FireBirdUtil.SqlUtils;
using WeighBusiness.Utils;
using Utils.Datas;
using System.Collections;
using Forks.JsonRpc.Client;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 生产出库单BL
    /// </summary>
     public static class ProduceOutputBL
    {
        /// <summary>
        /// 执行一次SQL语句（单条）
        /// </summary>
        /// <returns>如果执行失败则返回false；成功则返回true</returns>
        static bool ExcuteSql(string sql)
        {
            // Opens a connection and a transaction for a single statement and returns its success
            // flag after rolling back or committing.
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

        /// <summary>
        /// 向数据库插入数据，如果成功返回true，否则返回false并抛出异常。
        /// </summary>
        public static bool Insert(ProduceOutput outPut, SqlHelperEx she)
        {
            // Ten header columns are matched by position with the values below, with IsSend stored
            // as 1 or 0. The caller's transaction is rolled back and an ApplicationException is
            // thrown if any statement fails, so the method either returns true or throws.
            string tableName = "ProduceOutput";

            string[] pkName = { "AccountingUnit_ID", "Department_ID", "Employee_ID", "CreateTime", "BatchNumber_ID",
                                "ProductLink","Routing_ID","ProductShift_ID","Domain_ID","IsSend"
                              };
            string[] pkValue = { outPut.AccountingUnit_ID.ToString(), outPut.Department_ID.ToString(), 
                outPut.Employee_ID.ToString(),outPut.CreateTime.ToString(),outPut.BatchNumber_ID.ToString(),
                outPut.ProductLink,outPut.Routing_ID.ToString(),outPut.ProductShift_ID.ToString(),
                outPut.Domain_ID.ToString(),outPut.IsSend?"1":"0"
                               };
            string sql = InsertUtil.GetInsertSql(tableName, pkName, pkValue);
            if (string.IsNullOrEmpty(sql)) throw new ApplicationException("表头数据不允许为空");
            bool result;
            string returnMessage;
            she.ExecuteNonQuery(sql, out result, out returnMessage);
            if (!result)
            {
                she.Rollback();
                throw new ApplicationException(returnMessage);
            }
            // The new header ID is read back on the same helper, set on outPut, and written into
            // the first column of every detail row.
            long id = she.GetCurrentID("ProduceOutput");
            outPut.ID = id;
            List<string> detailSql = InsertDetailsSqls(outPut.Details, id);
            // No detail rows counts as success with only the header written.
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

        static List<string> InsertDetailsSqls(List<ProduceOutput_Detail> details, long produceOutput_ID)
        {
            List<string> sqlList = new List<string>();
            if (details == null || details.Count == 0) return sqlList;
            // Three columns, matched by position with the array built in GetValue.
            string[] pkName = {
                                  "ProduceOutput_ID",
                                  "Goods_ID", 
                                  "MainNumber",
                              };
            foreach (ProduceOutput_Detail detail in details)
            {
                sqlList.Add(InsertUtil.GetInsertSql("Output_Detail", pkName, GetValue(detail, produceOutput_ID)));
            }
            return sqlList;
        }

        static string[] GetValue(ProduceOutput_Detail detail, long produceOutput_ID)
        {
            string[] value = new string[3];
            value[0] = produceOutput_ID.ToString();
            value[1] = DataTypeUtil.ToStringNullIfNull(detail.Goods_ID);
            value[2] = DataTypeUtil.ToStringNullIfNull(detail.MainNumber);
            return value;
        }

        public static ProduceOutput Load(long id)
        {
            ProduceOutput intake = LocalQueryUtil.GetLocalProduceOutputHead(id);
            // Returns null when no header is stored; otherwise appends the stored details to
            // Details, which must already be non-null.
            if (intake == null) return intake;
            IList<ProduceOutput_Detail> details = LocalQueryUtil.GetLocalProduceOutputDetails(id);
            if (details == null || details.Count == 0) return intake;
            foreach (ProduceOutput_Detail detail in details)
            {
                intake.Details.Add(detail);
            }
            return intake;
        }

        public static List<long> GetNotSendProduceOutputID()
        {
            return LocalQueryUtil.GetNotSendProduceOutputID();
        }

        /// <summary>
        /// 根据批次号，规格，鱼道id，产品id，生产班次id查询该批次总数
        /// </summary>
        public static decimal? GetBatchGoodsNumber(long batchNumberId, string productLink, long? routingId, long goodsId, long? productShift_ID)
        {
            // The arguments are sent in this order, and routingId and productShift_ID may be null.
            // The total comes from the server rather than from local rows and can itself be null.
            string interFaceName = @"/MainSystem/B3_SolneRex/Rpcs/B3SaleRpcFun/GetBatchNumberGoodsNum";
            return RpcFacade.Call<decimal?>(interFaceName, batchNumberId, productLink, routingId, goodsId, productShift_ID);
        }

        /// <summary>
        /// 更新生产出库单上传成功后
        /// </summary>
        /// <param name="id"></param>
        public static void UpdateIsSendByID(long id)
        {
            string sql = string.Format("update ProduceOutput set IsSend = 1 where ID ={0}", id);
            bool isSuccess = true;
            // A failed update is rolled back and the method returns without reporting the failure
            // to the caller.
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
    }
}
