/*
 * Keeps a local database copy of the product catalogs and their detail rows in step with a remote
 * system. It also stores which goods are selected. SyncProductCatalog drives the sync: it fetches
 * remote catalog IDs and row versions by RPC, compares them with GetProductCatalogRowVersion, and
 * removes stale or vanished catalogs through Delete. It then fetches the details for the catalogs
 * that must be added and writes them through Insert. GetProductCatalogDetails and
 * UpdateProductCatalogDetails read and rewrite the SelectedGoods table, and the left join with
 * Catalog_Detail decides each row's IsSelected flag. Every write opens its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;
using FireBirdUtil.SqlUtils;
using Utils.Datas;
using Forks.JsonRpc.Client;
using System.Configuration;
using Forks.JsonRpc.Client.Data;

namespace WeighBusiness.BL
{
    /// <summary>
    /// 产品目录业务控制层
    /// </summary>
    public static class ProductCatalogBL
    {
        /// <summary>
        /// 获取本地生产计划的生产计划批明细单ID
        /// </summary>
        /// <returns></returns>
        public static List<long> GetAllLocalProduceBatchDetailID()
        {
            string sql = "select ProducePlan_ID from {0}".FormatWith("ProductPlan");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Returns null, not an empty list, when the table has no rows, so callers must check
            // for null.
            if (dt.Rows.Count == 0)
                return null;
            List<long> ids = new List<long>();
            foreach (DataRow dr in dt.Rows)
            {
                // The cell is unboxed as int before it widens to long, so the column must come
                // back as a 32-bit integer.
                ids.Add((int)dr[0]);
            }
            return ids;
        }

        /// <summary>
        /// 获取本地产品目录信息及版本号
        /// </summary>
        /// <returns></returns>
        public static List<ProductCatalog> GetProductCatalogRowVersion()
        {
            string sql = "select ProductCatalog_ID,RowVersion from {0}";
            sql = sql.FormatWith("ProductCatalog");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An empty list, never null, means there is no local catalog; SyncProductCatalog
            // relies on this to treat every remote catalog as new.
            if (dt.Rows.Count == 0)
                return new List<ProductCatalog>();
            List<ProductCatalog> catalogs = new List<ProductCatalog>();
            ProductCatalog data;
            foreach (DataRow dr in dt.Rows)
            {
                data = new ProductCatalog();
                // IDs and versions are parsed back from their text form with int.Parse, so values
                // outside the Int32 range would throw.
                data.ProductCatalog_ID = int.Parse(dr[0].ToString());
                data.RowVersion = int.Parse(dr[1].ToString());
                catalogs.Add(data);
            }
            return catalogs;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="productCatalogs"></param>
        /// <param name="catalogDetails"></param>
        public static void Insert(List<ProductCatalog> productCatalogs, List<ProductCatalog_Detail> catalogDetails)
        {
            // All catalog and detail inserts share one transaction, so a failed insert undoes
            // every insert before it.
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                bool b = false;
                string strError;
                string sql;

                if (productCatalogs.Count() > 0)
                {
                    //向本地的产品目录插入数据
                    foreach (var data in productCatalogs)
                    {
                        sql = InsertUtil.GetInsertSql("ProductCatalog",
                            new string[] { "ProductCatalog_ID", "Name", "RowVersion" },
                            new string[] { data.ProductCatalog_ID.ToString(), data.Name,data.RowVersion.ToString() });
                        sqlHelper.ExecuteNonQuery(sql, out b, out strError);
                        // A failure reported with an empty error text does not stop the loop. Only
                        // a failure with a message rolls back and throws.
                        if (!b && !string.IsNullOrEmpty(strError))
                        {
                            sqlHelper.Rollback();
                            throw new System.ApplicationException(strError);
                        }
                    }
                }

                if (catalogDetails.Count() > 0)
                {
                    //向本地的目录详细插入数据
                    foreach (var data in catalogDetails)
                    {
                        sql = InsertUtil.GetInsertSql("Catalog_Detail",
                            new string[] { "ProductCatalog_ID", "CatalogDetail_ID", "Goods_Name","Goods_ID", 
                                 "UnitConvertDirection","MainUnitRatio", "SecondUnitRatio","Goods_Spec"},
                            new string[] { data.ProductCatalog_ID.ToString(), data.CatalogDetail_ID.ToString(), data.Goods_Name,data.Goods_ID.ToString(),
                                 (data.UnitConvertDirection == null)?"null":data.UnitConvertDirection.ToString(),
                                 (!data.MainUnitRatio.HasValue)?"null":data.MainUnitRatio.ToString(),
                                 (!data.SecondUnitRatio.HasValue)?"null":data.SecondUnitRatio.ToString(), data.Goods_Spec});

                        sqlHelper.ExecuteNonQuery(sql, out b, out strError);
                        if (!b && !string.IsNullOrEmpty(strError))
                        {
                            sqlHelper.Rollback();
                            throw new System.ApplicationException(strError);
                        }
                    }
                }
                // The commit depends only on the flag from the last executed statement. When both
                // lists are empty no statement runs, b stays false and the empty transaction is
                // rolled back.
                if (!b)
                { sqlHelper.Rollback(); }
                else
                { sqlHelper.Commit(); }

            }
        }

        /// <summary>
        /// 根据ID删除其中一个产品目录
        /// </summary>
        /// <param name="ID"></param>
        public static string Delete(long ID)
        {
            bool b;
            string strError;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                // The header row is deleted first. Its details are deleted only if that succeeded,
                // and the transaction is committed only if both statements succeed.
                string sql = SqlUtil.GetDeleteSql("ProductCatalog", " where ProductCatalog_ID=" + ID.ToString());
                sqlHelper.ExecuteNonQuery(sql, out b, out strError);
                if (b)
                {
                    string sqlDetail = SqlUtil.GetDeleteSql("Catalog_Detail", " where ProductCatalog_ID=" + ID.ToString());
                    sqlHelper.ExecuteNonQuery(sqlDetail, out b, out strError);
                }
                if (!b)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
            }
            // An empty or null result means success. SyncProductCatalog throws when the text is
            // not empty.
            return strError;
        }

        /// <summary>
        /// 同步产品目录
        /// </summary>
        public static void SyncProductCatalog()
        {
            // Without a Domain_ID setting the method does nothing: no RPC and no local change.
            string domain_ID = ConfigurationManager.AppSettings["Domain_ID"];
            string getCatalogIDMethod = @"/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProductCatalogRowVersion";
            string getCatalogIdDetailMethod = @"/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProductCatalogDetailData";
            if (!string.IsNullOrEmpty(domain_ID))
            {
                //获取远程版本号和目录ID
                List<Tuple<long?, int?, string>> remoteVersion = RpcFacade.Call<List<Tuple<long?, int?, string>>>(getCatalogIDMethod, long.Parse(domain_ID));
                //获取本地版本号
                List<ProductCatalog> selfLocal = ProductCatalogBL.GetProductCatalogRowVersion();

                //比较远程和本地版本,如果不相同则删除本地版本
                List<long?> needInsertCatalogID = new List<long?>();
                List<long?> needDeleteCatalogID = new List<long?>();
                // Each remote entry is a tuple of catalog ID, row version and name. An empty
                // remote list wipes every local catalog.
                if (remoteVersion.Count > 0)
                {
                    if (selfLocal.Count() <= 0)
                    {
                        remoteVersion.ForEach(x => needInsertCatalogID.Add(x.Item1));
                    }
                    else
                    {
                        //获取目录
                        foreach (var remoteData in remoteVersion)
                        {
                            //获取该目录产品，并判断是否需要更改
                            var catalog_ID = remoteData.Item1;
                            var catalog = selfLocal.Where(x => x.ProductCatalog_ID == catalog_ID);
                            // Example: remote {1:v3, 2:v1} and local {1:v2, 3:v1}. Catalog 1 has a
                            // changed version and is deleted, then queued for re-insert. Catalog 2
                            // is missing locally and queued for insert. Catalog 3 is deleted later
                            // because it is absent remotely.
                            if (catalog.Count() > 0 && catalog.FirstOrDefault().RowVersion != remoteData.Item2)
                            {
                                needDeleteCatalogID.Add(catalog_ID);
                            }
                            else
                            {
                                if (catalog.Count() <= 0)
                                {
                                    needInsertCatalogID.Add(catalog_ID);
                                }

                            }
                        }
                        foreach (var deleteCatalog_ID in needDeleteCatalogID)
                        {
                            string retInfo = Delete(deleteCatalog_ID.Value);
                            if (!string.IsNullOrEmpty(retInfo))
                                throw new ApplicationException(retInfo);
                            // A catalog deleted for a version change is queued again so that its
                            // new header and details are fetched.
                            needInsertCatalogID.Add(deleteCatalog_ID);
                        }

                        //遍历本地的，查询是否在远程，如果不在远程就删除
                        foreach (var oldVersion in selfLocal)
                        {

                            // This pass removes local catalogs that the remote side no longer
                            // lists, after the version-changed ones were already handled.
                            if (!remoteVersion.Any(x => x.Item1 == oldVersion.ProductCatalog_ID))
                            {
                                string retInfo = Delete(oldVersion.ProductCatalog_ID);
                                if (!string.IsNullOrEmpty(retInfo))
                                    throw new ApplicationException(retInfo);
                            }
                        }
                    }

                }
                else
                {
                    // The overload without arguments clears both ProductCatalog and
                    // Catalog_Detail.
                    string retInfo = ProductCatalogBL.Delete();
                    if (!string.IsNullOrEmpty(retInfo))
                        throw new ApplicationException(retInfo);
                }

                if (needInsertCatalogID.Count > 0)
                {
                    // The ID array is wrapped in an object array so that the whole array travels
                    // as a single RPC argument.
                    object[] cataloArrgID = new object[] { needInsertCatalogID.ToArray() };
                    var catalogValue = RpcFacade.Call<List<RpcObject>>(getCatalogIdDetailMethod, cataloArrgID);
                    List<ProductCatalog> catalogs = new List<ProductCatalog>();
                    List<ProductCatalog_Detail> catalogDetail = new List<ProductCatalog_Detail>();
                    //加载产品目录信息
                    foreach (var catalogID in needInsertCatalogID)
                    {
                        ProductCatalog catalog = new ProductCatalog();
                        catalog.ProductCatalog_ID = catalogID.Value;
                        // Every queued ID came from remoteVersion, so First always finds a match.
                        // The header's version and name come from that remote entry.
                        var remoteInfo = remoteVersion.Where(x => x.Item1 == catalogID).First();
                        catalog.ProductCatalog_ID = remoteInfo.Item1.Value;
                        catalog.RowVersion = remoteInfo.Item2.Value;
                        catalog.Name = remoteInfo.Item3;
                        catalogs.Add(catalog);
                    }
                    //加载产品目录详是记录
                    if (catalogValue.Count() > 0)
                    {
                        foreach (var data in catalogValue)
                        {
                            ProductCatalog_Detail detail = new ProductCatalog_Detail();
                            detail.ProductCatalog_ID = data.Get<long>("ProductCatalog_ID"); ;
                            detail.CatalogDetail_ID = data.Get<long>("ID");
                            detail.Goods_Name = data.Get<string>("Goods_Name");
                            detail.Goods_ID = data.Get<long>("Goods_ID");
                            // UnitConvertDirection arrives as a NamedValue and is stored in its
                            // text form. It stays null when the remote value is absent.
                            if (data.Get<Forks.JsonRpc.Client.Data.NamedValue>("UnitConvertDirection") != null)
                            {
                                detail.UnitConvertDirection = data.Get<Forks.JsonRpc.Client.Data.NamedValue>("UnitConvertDirection").ToString();
                            }
                            detail.MainUnitRatio = data.Get<decimal?>("MainUnitRatio");
                            detail.SecondUnitRatio = data.Get<decimal?>("SecondUnitRatio");
                            detail.Goods_Spec = data.Get<string>("Goods_Spec");
                            catalogDetail.Add(detail);
                        }
                    }
                    //最后插入
                    Insert(catalogs, catalogDetail);

                }

            }
        }

        /// <summary>
        /// 默认删除所有产品目录记录
        /// </summary>
        public static string Delete()
        {
            bool b;
            string strError;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                string sql = SqlUtil.GetDeleteSql("ProductCatalog");
                sqlHelper.ExecuteNonQuery(sql, out b, out strError);
                if (b)
                {
                    string sqlDetail = SqlUtil.GetDeleteSql("Catalog_Detail");
                    sqlHelper.ExecuteNonQuery(sqlDetail, out b, out strError);
                }
                if (!b)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
            }
            // Returns the error text of the last executed statement, just as Delete(long ID) does.
            return strError;
        }

        /// <summary>
        /// 获取产品目录
        /// </summary>
        /// <returns></returns>
        public static List<ProductCatalog> GetProductCatalogs()
        {
            string sql = "select ProductCatalog_ID,Name from {0}";
            sql = sql.FormatWith("ProductCatalog");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0)
                return new List<ProductCatalog>();
            List<ProductCatalog> catalogs = new List<ProductCatalog>();
            ProductCatalog data;
            foreach (DataRow dr in dt.Rows)
            {
                data = new ProductCatalog();
                data.ProductCatalog_ID = int.Parse(dr[0].ToString());
                data.Name = dr[1].ToString();
                catalogs.Add(data);
            }
            return catalogs;
        }

        /// <summary>
        /// 获取产品目录的主体info
        /// </summary>
        /// <param name="isSelected">是否已选</param>
        /// <returns>返回List</returns>
        public static List<ProCataGoods> GetProductCatalogDetails(bool? isSelected = null)
        {
            string sql = "select a.ProductCatalog_ID,a.CatalogDetail_ID,a.Goods_Name,a.Goods_ID,b.Goods_ID,a.UnitConvertDirection,a.MainUnitRatio,a.SecondUnitRatio,a.Goods_Spec from {0} a left outer join {1} b on a.Goods_ID = b.Goods_ID where 1=1 {2}";
            // Given operator precedence, the condition works out to isSelected ?? false. The
            // filter for selected goods is added only when isSelected is true; null or false
            // return every detail row.
            sql = sql.FormatWith("Catalog_Detail", "SelectedGoods", (isSelected??false && isSelected != null)?"and b.Goods_ID is not null":string.Empty);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0)
                return new List<ProCataGoods>();
            List<ProCataGoods> catalogs = new List<ProCataGoods>();
            ProCataGoods data;
            foreach (DataRow dr in dt.Rows)
            {
                data = new ProCataGoods();
                data.ProductCatalog_ID = int.Parse(dr[0].ToString());
                data.CatalogDetail_ID = int.Parse(dr[1].ToString());
                data.Goods_Name = dr[2].ToString();
                // Column 3 is the detail's Goods_ID. Column 4, the joined SelectedGoods Goods_ID,
                // is used only for the selection flag.
                data.Goods_ID = int.Parse(dr[3].ToString());                
                // Rows without a SelectedGoods match get a null in column 4, and they are marked
                // unselected when that converts to zero.
                data.IsSelected = DataTypeUtil.GetLongNum(dr[4]) != 0;
                data.UnitConvertDirection = DataTypeUtil.ToStringEmptyIfNull(dr[5]);
                data.MainUnitRatio = DataTypeUtil.GetDecimalNullNum(dr[6]);
                data.SecondUnitRatio = DataTypeUtil.GetDecimalNullNum(dr[7]);
                data.Goods_Spec = DataTypeUtil.ToStringEmptyIfNull(dr[8]);
                catalogs.Add(data);
            }
            return catalogs;
        }

        /// <summary>
        /// 保存产品目录的信息
        /// </summary>
        /// <param name="selectedList">ProCataGoods集合</param>
        public static void UpdateProductCatalogDetails(IEnumerable<ProCataGoods> selectedList)
        {
            bool b = true;
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                // The whole SelectedGoods table is cleared and rebuilt from the given list, so
                // goods left out of the list become unselected. The outcome of the delete itself
                // is not checked.
                string sql = string.Format("delete from {0}", "SelectedGoods");
                sqlHelper.ExecuteNonQuery(sql, out b);
                // Count enumerates the sequence once here and foreach enumerates it again, so a
                // lazy sequence is evaluated twice.
                if (selectedList.Count() > 0)
                {
                    foreach (var data in selectedList)
                    {
                        string insertSql = InsertUtil.GetInsertSql("SelectedGoods",
                            new string[] { "ProductCatalog_ID", "Goods_ID" },
                            new string[] { data.ProductCatalog_ID.ToString(), data.Goods_ID.ToString() });
                        string error;
                        sqlHelper.ExecuteNonQuery(insertSql, out b, out error);
                        // Any failed insert rolls back the delete too, so the earlier selection
                        // survives, and the error text is thrown.
                        if (!b)
                        {
                            sqlHelper.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }
                // The commit is reached only when every insert succeeded or the list was empty; an
                // empty list leaves SelectedGoods empty.
                sqlHelper.Commit();
            }
        }
    }
}
