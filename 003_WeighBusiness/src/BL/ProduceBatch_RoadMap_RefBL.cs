/*
 * Reloads the local FishRoad table, which pairs production batch IDs with route map IDs, from a
 * JSON-RPC call. The call is scoped by the domain and accounting unit given in the application
 * settings. SyncProduceBatch_RoadMap_Ref clears the table with Delete and then adds one row per
 * returned record through Insert, each in its own short transaction.
 */
using System.Collections.Generic;
using WeighBusiness.Utils.SqlUtils;
using WeighBusiness.Utils;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using WeighBusiness.BO;
using System.Configuration;
using FireBirdUtil.SqlUtils;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 生产车间批次号与鱼道对应表
    /// </summary>
    public static class ProduceBatch_RoadMap_RefBL
    {
        /// <summary>
        /// 向表中插入一条新记录
        /// </summary>
        public static bool Insert(ProduceBatch_RoadMap_Ref pr)
        {
            // Both IDs are written in the same order as the column names, and the insert result is
            // returned so a failed row shows up as false.
            string tableName = "FishRoad";
            string[] pkName = { 
                                 "ProduceBatch_ID",
                                 "RoadMap_ID"
                              };
            string[] pkValue = { 
                                 pr.ProduceBatch_ID.ToString(),
                                 pr.RoadMap_ID.ToString()
                               };

            string sql = InsertUtil.GetInsertSql(tableName, pkName, pkValue);
            return ExcuteSql(sql);
        }

        /// <summary>
        /// 执行一次SQL语句（单条）
        /// </summary>
        /// <returns>如果执行失败则返回false；成功则返回true</returns>
        private static bool ExcuteSql(string sql)
        {
            bool result;
            // Opens a new connection and transaction for one statement, rolls back when the out
            // flag reports failure and commits otherwise; the flag is handed back to the caller.
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                she.ExecuteNonQuery(sql, out result);
                if (!result) she.Rollback();
                else she.Commit();
            }
            return result;
        }

        public static void Delete()
        {
            // Clears every row in one transaction. The outcome is not returned, so the sync goes
            // on inserting even if this clear was rolled back.
            string sqlD = SqlUtil.GetDeleteSql("FishRoad");
            using (SqlHelperEx she = new SqlHelperEx())
            {
                she.CreateTransaction();
                bool result;
                she.ExecuteNonQuery(sqlD, out result);
                if (!result) she.Rollback();
                else she.Commit();
            }
        }

        public static void SyncProduceBatch_RoadMap_Ref()
        {
            object foodDomainID = ConfigurationManager.AppSettings["Food_Domain_ID"];
            object foodAccountingUnitID = ConfigurationManager.AppSettings["Food_AccountingUnit_ID"];
            // The sync runs only when both settings are present and non-empty; otherwise it
            // returns without touching the table.
            if (foodDomainID != null && !string.IsNullOrEmpty(foodDomainID.ToString()) && foodAccountingUnitID != null && !string.IsNullOrEmpty(foodAccountingUnitID.ToString()))
            {
                // The table is cleared and then refilled from the call, so the local copy is
                // always a full reload. The delete runs only after the settings are parsed and the
                // call has answered, so a non-numeric setting or a failed call keeps the old rows.
                //调用Rpc取值
                string inFace = @"/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetProduceBatch_RoadMap_Ref";
                List<RpcObject> rpcList = RpcFacade.Call<List<RpcObject>>(inFace, long.Parse(foodDomainID.ToString()), long.Parse(foodAccountingUnitID.ToString()));
                Delete();

                // An empty answer leaves the table empty after the clear above. Each record is
                // inserted separately, so a failing insert loses only that row and the rest are
                // still written.
                if (rpcList.Count > 0)
                {
                    foreach (RpcObject rpc in rpcList)
                    {                        
                        Insert(new ProduceBatch_RoadMap_Ref()
                        {
                            ProduceBatch_ID = rpc.Get<long>("ProduceBatch_ID"),
                            RoadMap_ID = rpc.Get<long>("RoadMap_ID")
                        });
                    }
                }
            }
        }
    }
}
