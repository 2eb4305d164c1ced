/*
 * Reads the local database and turns its rows into business objects for the weighing client: cars,
 * accounting units, weigh slips and their lines, users, staff, shifts, route-sheet details with
 * summed net weights, unsent intake and output documents, and versioned reference lists. Each
 * query method fills the placeholders of a SQL string with table names and values, runs it through
 * SqlHelperEx.DoQuery and maps every DataRow with DataTypeUtil or a local factory such as GetUser,
 * GetWpfUser or GetProductShift. String values placed inside quoted literals, such as user names,
 * employee codes, car numbers and route names, have their single quotes doubled first. The class
 * holds only constants, so its methods can be called in any order. Note that for an empty result
 * some methods return null while others return an empty list.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;
using Forks.JsonRpc;
using System.Collections.Generic;

namespace WeighBusiness.Utils {
    /// <summary>
    /// 工具类,获取本地数据库信息
    /// </summary>
    public class LocalQueryUtil {
        #region 语句常量
        #region 用户表
        /// <summary>
        /// 语句1[User]
        /// </summary>
        private const string QueryUserSql_Where = @"select ID,ERP_User_Name,ERP_User_Password,ERP_User_ID,IsDomainManager,UrlPath,IsAdmin from {0} where {1} = '{2}'";
        /// <summary>
        /// 语句1[User]
        /// </summary>
        private const string QueryUserSql_NoWhere = @"select ID,ERP_User_Name,ERP_User_Password,ERP_User_ID,IsDomainManager,UrlPath,IsAdmin from {0}";
        #endregion
        #region WpfUser表
        /// <summary>
        /// 语句2[WpfUser]
        /// </summary>
        private const string QueryWpfUserIDSql_NoWhere = @"select WpfUser_ID,RowVersion from {0}";
        /// <summary>
        /// 语句2[WpfUser]
        /// </summary>
        private const string QueryWpfUserSql_Where = @"select ID,WpfUser_ID,Employee_Code,WpfUser_Name,Employee_ID,Department_ID from {0} where {1} = '{2}'";
        #endregion
        #region RoadMap表
        /// <summary>
        /// 语句3[RoadMap]
        /// </summary>
        private const string QueryRoadMapVersionSql_NoWhere = @"select RoadMap_ID,RowVersion from {0}";
        /// <summary>
        /// 语句4[RoadMap]
        /// </summary>
        private const string QueryRoadMap_InputDetailSql_Where = @"select * from(select detail.Detail_ID,detail.Goods_ID,detail.Goods_Name,detail.Goods_Code,detail.RoadMap_ID,detail.RowVersion,detail.RoadMap_Name, detail.ProductShift_ID,sum(wInfo.NetWeight) as totalNetWeight,Goods.AllowDisplay from {0} detail left outer join {1} wInfo on detail.Detail_ID = wInfo.Detail_ID and wInfo.WeightType = 'Input' and wInfo.IsBatch = {2} and wInfo.BatchNumber_Id = '{3}' left outer join Goods on detail.Goods_ID = Goods.Goods_ID where detail.Routing_ID='{4}' and detail.ProductShift_ID = '{5}' and detail.RoadMap_Name = '{6}' group by detail.Detail_ID,detail.Goods_ID,detail.Goods_Name,detail.Goods_Code,detail.RoadMap_ID,detail.RowVersion,detail.RoadMap_Name, detail.ProductShift_ID,Goods.AllowDisplay) rows {7} to {8}";


        /// <summary>
        /// 语句5[RoadMap]
        /// </summary>
        private const string QueryRoadMap_OutputDetailSql_Where = @"select Detail_ID,Goods_ID,Goods_Name,Goods_Code,RoadMap_Name,Routing_ID,RowVersion,ProductShift_ID,ProductShift_Name,RoadMap_ID from {0} where Routing_ID is not distinct from {1} and ProductShift_ID = {2}";


        /// <summary>
        /// 语句6[RoadMap]
        /// </summary>
        private const string QueryRoadMap_OutputDetailSql_Where2 = @"select * from(select detail.Detail_ID,detail.Goods_ID,detail.Goods_Name,detail.Goods_Code,detail.RoadMap_Name,detail.Routing_ID,detail.RowVersion, detail.ProductShift_ID,detail.ProductShift_Name,detail.RoadMap_ID,sum(wInfo.NetWeight) as totalNetWeight,Goods.AllowDisplay from {0} detail left outer join {1} wInfo on detail.Detail_ID = wInfo.Detail_ID and wInfo.WeightType = 'Output' and wInfo.IsBatch = {2} and wInfo.BatchNumber_ID is not distinct from {3} left outer join Goods on detail.Goods_ID = Goods.Goods_ID where detail.Routing_ID is not distinct from {4} and detail.ProductShift_ID = {5} group by detail.Detail_ID,detail.Goods_ID,detail.Goods_Name,detail.Goods_Code,detail.RoadMap_Name,detail.Routing_ID,detail.RowVersion,detail.ProductShift_ID,detail.ProductShift_Name,detail.RoadMap_ID,Goods.AllowDisplay ) rows {6} to {7}";
        #endregion
        #region ProductShift表
        /// <summary>
        /// 语句7[ProductShift]
        /// </summary>
        private const string QueryProductShiftSql_Where = @"select ID,WpfUser_ID,ProductShift_ID,ProductShift_Name from {0} where {1} = '{2}'";
        #endregion
        #region LittleCarERP_ID表
        /// <summary>
        /// 语句8[LittleCarERP_ID]
        /// </summary>
        private const string LittleCarSql_NoWhere = @"select ERP_ID,RowVersion,Name,Weight from LittleCar"; 
        #endregion
        #region PoleERP_ID表
        /// <summary>
        /// 语句9[PoleERP_ID]
        /// </summary>
        private const string PoleSql_NoWhere = @"select ERP_ID,RowVersion,Name,Weight from Pole";
        #endregion
        #region DishERP_ID表
        /// <summary>
        /// 语句10[DishERP_ID]
        /// </summary>
        private const string DishSql_NoWhere = @"select ERP_ID,RowVersion,Name,Weight from Dish";
        #endregion
        #region PSInfoERP_ID表
        /// <summary>
        /// 语句11[PSInfoERP_ID]
        /// </summary>
        private const string PSInfoSql_NoWhere = @"select ProductShift_ID,RowVersion from PSInfo";
        #endregion
        #endregion

        /// <summary>
        /// 转义拼入SQL字符串常量中的文本值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static object EscapeSqlValue(object value) {
            // Only strings are changed: each single quote becomes two, which is how SQL writes a
            // quote inside a '...' literal, so O'Neil becomes O''Neil.
            string text = value as string;
            // Numbers, other objects and null fail the as-cast and come back unchanged, to be
            // formatted by the caller's FormatWith.
            return text == null ? value : text.Replace("'", "''");
        }

        /// <summary>
        /// 获取本地所有车辆信息
        /// </summary>
        /// <returns>所有车辆信息</returns>
        public static IList<Car> GetAllLocalCars() {
            // Delegates to GetLocalCars with a null search text, so the caller receives the list
            // built there.
            return GetLocalCars(null);
        }

        /// <summary>
        /// 查询本地车辆
        /// </summary>
        /// <param name="carNameOrSpell">车辆名称或拼音缩写</param>
        /// <returns>本地车辆</returns>
        public static IList<Car> GetLocalCars(string carNameOrSpell) {
            // Selects every column and every row of table T_C.
            string sql = "select * from {0} ".FormatWith("T_C");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            List<Car> ret = new List<Car>();
            // Rows are converted by CarUtil.ToCar in the order the database returns them.
            foreach (DataRow dataRow in dt.Rows) {
                ret.Add(CarUtil.ToCar(dataRow));
            }
            // An empty table yields an empty list, not null.
            return ret;
        }
        /// <summary>
        /// 查询本地车辆
        /// </summary>
        /// <param name="carNumber">车辆编码</param>
        /// <returns>本地车辆</returns>
        public static Car GetLocalCar(string carNumber) {
            // Uses the same base query as GetLocalCars; a Car_Number filter is appended only for a
            // non-empty number, with its quotes doubled so it can sit inside a string literal.
            string sql = "select * from {0} ".FormatWith("T_C");
            // With null or an empty string the WHERE is skipped, so the method returns whichever
            // car row the database lists first, not null.
            if (!string.IsNullOrEmpty(carNumber))
                sql += "where Car_Number = '" + carNumber.Replace("'", "''") + "'";
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // The loop returns on its first pass, so only the first matching row is converted and
            // any further rows with the same Car_Number are ignored.
            foreach (DataRow dataRow in dt.Rows) {
                return CarUtil.ToCar(dataRow);
            }
            // Reached only when the query returned no rows.
            return null;
        }

        /// <summary>
        /// 获取本地所有核算单元
        /// </summary>
        /// <returns>所有核算单元信息</returns>
        public static IList<AccountingUnit> GetAllAccountingUnits() {
            // Reads all rows of table T_A and converts each one with
            // AccountingUnitUtil.ToAccountingUnit; an empty table gives an empty list.
            string sql = "select * from {0} ".FormatWith("T_A");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            List<AccountingUnit> ret = new List<AccountingUnit>();
            foreach (DataRow dataRow in dt.Rows) {
                ret.Add(AccountingUnitUtil.ToAccountingUnit(dataRow));
            }
            return ret;
        }

        /// <summary>
        /// 获取过磅单头部信息
        /// </summary>
        /// <param name="id">本地过磅单ID</param>
        /// <returns></returns>
        public static Weigh GetLocalWeighHead(long id) {
            // Joins slip headers in T_W to cars in T_C on Car_ID. The left join keeps a slip whose
            // car row is missing; Car_Name then arrives as DBNull, and its ToString gives an empty
            // string.
            string sql = @"select w.ID,w.IsChecked,w.CreateDateTime,w.Car_ID,c.Car_Name,w.CarNumber,w.Number,w.HeadWeight,w.Remote_Weigh_ID,w.RowVersion
from {0} w
 left join {1} c on w.Car_ID=c.Car_ID
where w.ID = {2}";
            // T_W and T_C fill the two table slots, and id is a long, so it is written as a bare
            // unquoted number.
            sql = sql.FormatWith("T_W", "T_C", id);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null when no header matches. If several rows match, only the first is read.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                // ID comes from the argument, not the row. Nullable columns go through the
                // DataTypeUtil helpers with Null in their names, while Car_ID and RowVersion use
                // the non-nullable ones.
                Weigh head = new Weigh {
                    ID = id,
                    IsChecked = DataTypeUtil.GetBoolData(dt.Rows[0]["IsChecked"]),
                    CreateDateTime = DataTypeUtil.GetDateTimeNullData(dt.Rows[0]["CreateDateTime"]),
                    Car_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Car_ID"]),
                    Car_Name = dt.Rows[0]["Car_Name"].ToString(),
                    CarNumber = DataTypeUtil.GetIntNullNum(dt.Rows[0]["CarNumber"]),
                    Number = DataTypeUtil.GetIntNullNum(dt.Rows[0]["Number"]),
                    HeadWeight = DataTypeUtil.GetDecimalNullNum(dt.Rows[0]["HeadWeight"]),
                    Remote_Weigh_ID = DataTypeUtil.GetLongNullNum(dt.Rows[0]["Remote_Weigh_ID"]),
                    RowVersion = DataTypeUtil.GetIntNum(dt.Rows[0]["RowVersion"]),
                };
                return head;
            }
        }

        /// <summary>
        /// 获取本地的系统用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>获取用户</returns>
        public static User GetLocalUser(string userName) {
            // Looks up by the ERP_User_Name column; the name is escaped before it is placed inside
            // quotes.
            return GetLocalUserFromSql(QueryUserSql_Where, "ERP_User_Name", userName);
        }
        public static User GetLocalUser(long userID) {
            // The template wraps its value in quotes, so the numeric ID is quoted too and
            // EscapeSqlValue passes the long through untouched; ID 7 gives where ID = '7'.
            return GetLocalUserFromSql(QueryUserSql_Where, "ID", userID);
        }

        /// <summary>
        /// 根据不同的sql语句查询数据库获得本地的系统用户
        /// </summary>
        /// <param name="querySql"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static User GetLocalUserFromSql(string querySql, string key, object value) {
            // Fills the template with table T_U, the column name key and the escaped value. Key is
            // inserted verbatim as a column name; both callers pass literal names.
            querySql = querySql.FormatWith("T_U", key, EscapeSqlValue(value));
            DataTable dt = SqlHelperEx.DoQuery(querySql);

            // No match yields null; with several matches only the first row is mapped.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                return GetUser(dt.Rows[0]);
            }
        }


        /// <summary>
        /// Maps a row from either user query. The columns read here must stay in the SELECT lists
        /// of both user templates, or the DataRow indexer throws for the missing column.
        /// </summary>
        private static User GetUser(DataRow row) {
            return new User {
                ID = DataTypeUtil.GetLongNum(row["ID"]),
                ERP_User_Name = row["ERP_User_Name"].ToString(),
                ERP_User_Password = row["ERP_User_Password"].ToString(),
                ERP_User_ID = DataTypeUtil.GetLongNum(row["ERP_User_ID"]),
                IsDomainManager = DataTypeUtil.GetBoolData(row["IsDomainManager"]),
                UrlPath = row["UrlPath"].ToString(),
                IsAdmin = DataTypeUtil.GetBoolData(row["IsAdmin"])
            };
        }

        /// <summary>
        /// 获取本地所有的系统用户信息
        /// </summary>
        /// <returns>所有用户信息</returns>
        public static List<User> GetAllLocalUsers_Valid() {
            // Appends a WHERE to the unfiltered select. It keeps rows whose IsCheckTerminalUser
            // and IsCheckSystemUser both hold the text 'True', plus the row whose User_Name is
            // system, whatever its flags.
            string sql = QueryUserSql_NoWhere.FormatWith("T_U") +
                         " where (IsCheckTerminalUser = 'True' and IsCheckSystemUser = 'True') or User_Name = '{0}'"
                             .FormatWith("system");
            // Like the unfiltered variant, this returns null rather than an empty list when
            // nothing matches.
            return GetAllLocalUsers(sql);
        }
        
        /// <summary>
        /// 获取本地所有的系统用户信息
        /// </summary>
        /// <returns>所有用户信息</returns>
        public static List<User> GetAllLocalUsers() {
            // The same select with no filter, so every row of T_U is returned.
            string sql = QueryUserSql_NoWhere.FormatWith("T_U");
            return GetAllLocalUsers(sql);
        }

        /// <summary>
        /// Shared by both public listing methods; each row becomes one User through GetUser.
        /// </summary>
        private static List<User> GetAllLocalUsers(string sql) {
            DataTable dt = SqlHelperEx.DoQuery(sql);

            // Callers must handle null for an empty result.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                List<User> ret = new List<User>();
                User tmpUser;
                foreach (DataRow dataRow in dt.Rows) {
                    tmpUser = GetUser(dataRow);
                    ret.Add(tmpUser);
                }
                return ret;
            }
        }

        /// <summary>
        /// 获取过磅单详细信息
        /// </summary>
        /// <param name="localWeighID">本地过磅单ID</param>
        /// <returns>过磅单详细信息</returns>
        public static IList<Weigh_Detail> GetLocalWeighDetails(long localWeighID) {
            // Reads ID, Weight and WeighTime of the lines linked to one slip through
            // Local_Weigh_ID; the slip ID is numeric and unquoted.
            string sql = @"select ID,Weight,WeighTime 
from {0}
where Local_Weigh_ID = {1}".FormatWith("T_W_D", localWeighID);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Returns null, not an empty list, when the slip has no lines.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                List<Weigh_Detail> ret = new List<Weigh_Detail>();
                Weigh_Detail detail;
                foreach (DataRow dataRow in dt.Rows) {
                    // Local_Weigh_ID is copied from the argument; Weight and WeighTime use the
                    // nullable converters.
                    detail = new Weigh_Detail {
                        ID = DataTypeUtil.GetLongNum(dataRow["ID"]),
                        Local_Weigh_ID = localWeighID,
                        Weight = DataTypeUtil.GetDecimalNullNum(dataRow["Weight"]),
                        WeighTime = DataTypeUtil.GetDateTimeNullData(dataRow["WeighTime"])
                    };
                    ret.Add(detail);
                }
                return ret;
            }
        }
        #region 获取表中一些数据

        /// <summary>
        /// 获取指定表最后一行的指定列
        /// </summary>
        /// <param name="table">指定表</param>
        /// <param name="field">最后一行的列名</param>
        /// <returns></returns>
        public static object GetLocalTableLastRowField(string table, string field) {
            // Table and column names go straight into the text. The query sorts by the column in
            // descending order and keeps one row, so the result is the largest value in that
            // column: values 3, 9 and 5 give 9.
            String sql = string.Format("select first 1 {1} from {0} order by {1} desc", table, field);
            // The converter lambda returns the fetched object unchanged, so callers receive the
            // raw database value and cast it themselves.
            return SqlHelperEx.DoQuery(sql, (obj) => obj);
        }

        /// <summary>
        /// 获取车辆信息
        /// </summary>
        /// <returns></returns>
        public static IList<Car> GetLocalCars() {
            // The parameterless form is built with string.Format instead of FormatWith and returns
            // every row of T_C as a Car.
            string sql = string.Format("select * from {0} ", "T_C");

            DataTable dt = SqlHelperEx.DoQuery(sql);
            List<Car> ret = new List<Car>();
            foreach (DataRow dataRow in dt.Rows) {
                ret.Add(CarUtil.ToCar(dataRow));
            }
            // Empty list when T_C has no rows.
            return ret;
        } 
        #endregion
        #region 离线数据更新

        /// <summary>
        /// 获取本地的系统用户的行版本号
        /// </summary>
        /// <returns>系统用户ID及其行版本号</returns>
        public static List<WpfUser> GetAllLocalWpfUserRowVersion() {
            // Fetches only WpfUser_ID and RowVersion for every row of the WpfUser table.
            string sql = QueryWpfUserIDSql_NoWhere.FormatWith("WpfUser");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null on an empty table.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                List<WpfUser> lst = new List<WpfUser>();
                WpfUser user;
                foreach (DataRow dr in dt.Rows) {
                    user = new WpfUser();
                    // The direct unboxing cast needs the first column to arrive as a 32-bit
                    // integer; any other type, or DBNull, throws InvalidCastException. RowVersion,
                    // by contrast, becomes an empty string when NULL.
                    user.WpfUser_ID = (int)dr[0];
                    user.RowVersion = DataTypeUtil.ToStringEmptyIfNull(dr[1]);
                    lst.Add(user);
                }
                return lst;
            }
        }
        /// <summary>
        /// 获取人员对象
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static WpfUser GetWpfUser(DataRow row) {
            // Builds a WpfUser from a row of QueryWpfUserSql_Where. Employee_ID and Department_ID
            // may be NULL and map to nullable values; the other IDs use the non-nullable helper.
            return new WpfUser {
                ID = DataTypeUtil.GetLongNum(row["ID"]),
                Employee_Code = row["Employee_Code"].ToString(),
                WpfUser_Name = row["WpfUser_Name"].ToString(),
                WpfUser_ID = DataTypeUtil.GetLongNum(row["WpfUser_ID"]),
                Employee_ID = DataTypeUtil.GetLongNullNum(row["Employee_ID"]),
                Department_ID = DataTypeUtil.GetLongNullNum(row["Department_ID"]),
            };
        }
        /// <summary>
        /// 获取本地的系统用户详细信息
        /// </summary>
        /// <param name="wpfUSerID">WpfUser_ID</param>
        /// <returns></returns>
        public static WpfUser GetLocalWpfUser(long wpfUSerID) {
            // Looks up by WpfUser_ID; the template quotes the long, so 12 gives WpfUser_ID = '12'.
            return GetLocalWpfUserFromSql(QueryWpfUserSql_Where, "WpfUser_ID", wpfUSerID);
        }

        public static WpfUser GetLocalEmployeeByCode(string code) {
            // The same lookup keyed on Employee_Code, whose quotes are doubled by EscapeSqlValue.
            return GetLocalWpfUserFromSql(QueryWpfUserSql_Where, "Employee_Code", code);
        }


        /// <summary>
        /// 根据不同的sql语句查询数据库获得本地的系统用户详细信息
        /// </summary>
        /// <param name="querySql"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static WpfUser GetLocalWpfUserFromSql(string querySql, string key, object value) {
            // The table is fixed to WpfUser, and key goes in unquoted as the column name.
            querySql = querySql.FormatWith("WpfUser", key, EscapeSqlValue(value));
            DataTable dt = SqlHelperEx.DoQuery(querySql);

            // Null if nothing matches; otherwise only the first row is mapped.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                return GetWpfUser(dt.Rows[0]);
            }
        }
        /// <summary>
        /// 获取本地的路单信息
        /// </summary>
        /// <returns>路单信息的行版本号</returns>
        public static List<RoadMap_InputDetail> GetAllLocalRoadMapVersion() {
            // Runs the same two-column template against InputDetail and OutDetail. Both results
            // are loaded into RoadMap_InputDetail objects that hold only RoadMap_ID and
            // RowVersion.
            string inputSql = QueryRoadMapVersionSql_NoWhere.FormatWith("InputDetail");
            string outputSql = QueryRoadMapVersionSql_NoWhere.FormatWith("OutDetail");
            // Union yields the input rows first and drops any later entry that
            // RoadMap_InputDetail's equality treats as already present. GetRoadMapDetail never
            // returns null, so the result is at worst an empty list.
            return GetRoadMapDetail(inputSql).Union(GetRoadMapDetail(outputSql)).ToList();
        }
        /// <summary>
        /// 获取路单
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private static List<RoadMap_InputDetail> GetRoadMapDetail(string sql) {
            // Returns an empty list rather than null, so the Union above always has two sequences
            // to combine.
            DataTable dt = SqlHelperEx.DoQuery(sql);

            if (dt.Rows.Count == 0) {
                return new List<RoadMap_InputDetail>();
            } else {
                List<RoadMap_InputDetail> lst = new List<RoadMap_InputDetail>();
                RoadMap_InputDetail detail;
                foreach (DataRow dr in dt.Rows) {
                    detail = new RoadMap_InputDetail();
                    // The value is unboxed as int and then widened to long, so the column must
                    // arrive as a 32-bit integer; a 64-bit value or DBNull throws
                    // InvalidCastException.
                    detail.RoadMap_ID = (long)(int)dr[0];
                    // The plain string cast throws when RowVersion is NULL, because DBNull cannot
                    // be cast to string.
                    detail.RowVersion = (string)dr[1];
                    lst.Add(detail);
                }
                return lst;
            }
        }
        /// <summary>
        /// 获取所有路单的详情(投入)
        /// </summary>
        /// <param name="batchNumberId"></param>
        /// <param name="Routing_ID"></param>
        /// <param name="roadMap_Name"></param>
        /// <param name="shiftId"></param>
        /// <param name="isBatch"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_InputDetail> GetAllLocalRoadMap_InputDetail(long batchNumberId, long? Routing_ID, string roadMap_Name, long shiftId, bool isBatch, int pageIndex) {
            // Fills eight slots in order: detail table InputDetail, weight table WeightInfo,
            // isBatch as 1 or 0, batch ID, routing ID, shift ID, the escaped route name, then the
            // first and last row numbers for the ROWS clause. Pages hold six rows: page 1 gives
            // rows 1 to 6 and page 3 gives rows 13 to 18. Both branches of the conditional give 1
            // for page 1.
            string sql = QueryRoadMap_InputDetailSql_Where.FormatWith("InputDetail", "WeightInfo",
                isBatch ? "1" : "0", batchNumberId, Routing_ID, shiftId, EscapeSqlValue(roadMap_Name), pageIndex == 1 ? 1 : ((pageIndex - 1) * 6) + 1, pageIndex * 6);
            // The left join on Input weight records of the given batch keeps details that have no
            // weighings, and their summed total is then NULL.
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An empty collection, not null, when nothing matches, including a page past the last
            // row.
            if (dt.Rows.Count == 0) {
                return new ObservableCollection<RoadMap_InputDetail>();
            } else {
                ObservableCollection<RoadMap_InputDetail> lst = new ObservableCollection<RoadMap_InputDetail>();
                RoadMap_InputDetail detail;
                // Columns are read by position in the order of the inner SELECT: index 8 is the
                // summed NetWeight stored in InputNum and index 9 is Goods.AllowDisplay. Changing
                // the query's column list means changing these indices.
                foreach (DataRow dr in dt.Rows) {
                    detail = new RoadMap_InputDetail();
                    detail.Detail_ID = DataTypeUtil.GetLongNum(dr[0]);
                    detail.Goods_ID = DataTypeUtil.GetLongNum(dr[1]);
                    detail.Goods_Name = DataTypeUtil.ToStringEmptyIfNull(dr[2]);
                    detail.Goods_Code = DataTypeUtil.ToStringEmptyIfNull(dr[3]);
                    detail.RoadMap_ID = DataTypeUtil.GetLongNullNum(dr[4]);
                    detail.RowVersion = DataTypeUtil.ToStringEmptyIfNull(dr[5]);
                    detail.RoadMap_Name = DataTypeUtil.ToStringEmptyIfNull(dr[6]);
                    detail.ProductShift_ID = DataTypeUtil.GetLongNullNum(dr[7]);
                    detail.InputNum = DataTypeUtil.GetDecimalNullNum(dr[8]);
                    detail.AllowDisplay = DataTypeUtil.GetBoolNullData(dr[9]);
                    lst.Add(detail);
                }
                return lst;
            }
        }
        /// <summary>
        /// 获取所有路单的详情(产出)
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <param name="shiftId"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_OutputDetail> GetAllLocalRoadMap_OutputDetail(long? Routing_ID, long shiftId) {
            // This variant has no paging and no weight totals. Routing_ID and shiftId are inserted
            // without quotes, and a null Routing_ID matches details that have none.
            string sql = QueryRoadMap_OutputDetailSql_Where.FormatWith("OutDetail", (object)Routing_ID ?? "null", shiftId);
            // Rows come straight from OutDetail and are read by position, in the order of the
            // template's SELECT list.
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An empty collection, not null, when nothing matches.
            if (dt.Rows.Count == 0) {
                return new ObservableCollection<RoadMap_OutputDetail>();
            } else {
                ObservableCollection<RoadMap_OutputDetail> lst = new ObservableCollection<RoadMap_OutputDetail>();
                RoadMap_OutputDetail detail;
                foreach (DataRow dr in dt.Rows) {
                    detail = new RoadMap_OutputDetail();
                    detail.Detail_ID = DataTypeUtil.GetLongNum(dr[0]);
                    detail.Goods_ID = DataTypeUtil.GetLongNum(dr[1]);
                    detail.Goods_Name = DataTypeUtil.ToStringEmptyIfNull(dr[2]);
                    detail.Goods_Code = DataTypeUtil.ToStringEmptyIfNull(dr[3]);
                    detail.RoadMap_Name = DataTypeUtil.ToStringEmptyIfNull(dr[4]);
                    detail.Routing_ID = DataTypeUtil.GetLongNullNum(dr[5]);
                    detail.RowVersion = DataTypeUtil.ToStringEmptyIfNull(dr[6]);
                    detail.ProductShift_ID = DataTypeUtil.GetLongNullNum(dr[7]);
                    detail.ProductShift_Name = DataTypeUtil.ToStringEmptyIfNull(dr[8]);
                    detail.RoadMap_ID = DataTypeUtil.GetLongNullNum(dr[9]);
                    lst.Add(detail);
                }
                return lst;
            }
        }
        /// <summary>
        /// 获取所有路单详情(产出)
        /// </summary>
        /// <param name="Routing_ID"></param>
        /// <param name="batchNumberId"></param>
        /// <param name="shiftId"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static ObservableCollection<RoadMap_OutputDetail> GetAllLocalRoadMap_OutputDetail2(long? Routing_ID, long? batchNumberId, long shiftId, int pageIndex) {
            // Unlike the input query, the batch flag is fixed to "0", so only non-batch Output
            // weighings are summed. A null batchNumberId or Routing_ID becomes the literal null,
            // and "is not distinct from null" then matches rows where that column is NULL. Paging
            // follows the same six-per-page rule, so page 2 gives rows 7 to 12.
            string sql = QueryRoadMap_OutputDetailSql_Where2.FormatWith("OutDetail", "WeightInfo", "0", (object)batchNumberId ?? "null", (object)Routing_ID ?? "null", shiftId, pageIndex == 1 ? 1 : ((pageIndex - 1) * 6) + 1, (pageIndex * 6));
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An empty collection, not null, when the page has no rows.
            if (dt.Rows.Count == 0) {
                return new ObservableCollection<RoadMap_OutputDetail>();
            } else {
                ObservableCollection<RoadMap_OutputDetail> lst = new ObservableCollection<RoadMap_OutputDetail>();
                RoadMap_OutputDetail detail;
                foreach (DataRow dr in dt.Rows) {
                    detail = new RoadMap_OutputDetail();
                    detail.Detail_ID = DataTypeUtil.GetLongNum(dr[0]);
                    detail.Goods_ID = DataTypeUtil.GetLongNum(dr[1]);
                    detail.Goods_Name = DataTypeUtil.ToStringEmptyIfNull(dr[2]);
                    detail.Goods_Code = DataTypeUtil.ToStringEmptyIfNull(dr[3]);
                    detail.RoadMap_Name = DataTypeUtil.ToStringEmptyIfNull(dr[4]);
                    detail.Routing_ID = DataTypeUtil.GetLongNullNum(dr[5]);
                    detail.RowVersion = DataTypeUtil.ToStringEmptyIfNull(dr[6]);
                    detail.ProductShift_ID = DataTypeUtil.GetLongNullNum(dr[7]);
                    detail.ProductShift_Name = DataTypeUtil.ToStringEmptyIfNull(dr[8]);
                    detail.RoadMap_ID = DataTypeUtil.GetLongNullNum(dr[9]);
                    // Index 10 is the summed NetWeight of the matching Output weighings, NULL for
                    // details with none because of the left join. Index 11 is the goods'
                    // AllowDisplay flag.
                    detail.WeightNum = DataTypeUtil.GetDecimalNullNum(dr[10]);
                    detail.AllowDisplay = DataTypeUtil.GetBoolNullData(dr[11]);
                    lst.Add(detail);
                }
                return lst;
            }
        }
        /// <summary>
        /// 获取生产班组对象
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static ProductShift GetProductShift(DataRow row) {
            // Maps one row of QueryProductShiftSql_Where; every ID field uses the non-nullable
            // helper.
            return new ProductShift {
                ID = DataTypeUtil.GetLongNum(row["ID"]),
                WpfUser_ID = DataTypeUtil.GetLongNum(row["WpfUser_ID"]),
                ProductShift_ID = DataTypeUtil.GetLongNum(row["ProductShift_ID"]),
                ProductShift_Name = row["ProductShift_Name"].ToString()
            };
        }

        /// <summary>
        /// 获取用户的班次
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static ProductShift GetLocalProductShift(long userID) {
            // Returns a single shift for the user, the first row found. GetLocalProductShifts
            // returns all of them.
            return GetLocalProductShiftFromSql(QueryProductShiftSql_Where, "WpfUser_ID", userID);
        }

        private static ProductShift GetLocalProductShiftFromSql(string querySql, string key, object value) {
            // The table is fixed to ProductShift, and the long value is written inside the
            // template's quotes.
            querySql = querySql.FormatWith("ProductShift", key, EscapeSqlValue(value));
            DataTable dt = SqlHelperEx.DoQuery(querySql);

            // Null when the user has no shift rows.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                return GetProductShift(dt.Rows[0]);
            }
        }
        public static List<ProductShift> GetLocalProductShifts(long wpfUser_ID) {
            List<ProductShift> lstProductShifts = new List<ProductShift>();
            // Uses the same template as GetLocalProductShift but formats it directly. The long is
            // not passed through EscapeSqlValue, which would leave it unchanged anyway.
            string querySql = QueryProductShiftSql_Where.FormatWith("ProductShift", "WpfUser_ID", wpfUser_ID);
            DataTable dt =SqlHelperEx.DoQuery(querySql);
            // Returns null, not an empty list, when the user has no shifts, even though the list
            // was created before the query.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                foreach (DataRow dr in dt.Rows) {
                    lstProductShifts.Add(GetProductShift(dr));
                }
                return lstProductShifts;
            }
        }
        /// <summary>
        /// 获取指定明细的总净重和称重次数
        /// </summary>
        /// <param name="BatchNumber_ID"></param>
        /// <param name="Detail_ID"></param>
        /// <param name="type"></param>
        /// <param name="isBatch"></param>
        /// <returns></returns>
        public static Tuple<decimal?,int?> GetTotalWeightByDetailID(long? BatchNumber_ID,long Detail_ID,WeightType type ,bool isBatch = false ) {
            // Sums NetWeight and counts records in WeightInfo for one detail, filtered by weight
            // type, batch flag (1 or 0) and batch. The weight type is written as its enum name in
            // quotes, such as 'Input'. A null BatchNumber_ID becomes the literal null, so "is not
            // distinct from" matches records with no batch.
            string sql = "select sum(NetWeight),count(ID) from {0} where Detail_ID = {1} and IsBatch = {2} and WeightType = '{3}' and BatchNumber_ID is not distinct from {4} ".FormatWith("WeightInfo", Detail_ID,  isBatch ? "1" : "0", type.ToString(), (object)BatchNumber_ID ?? "null");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // An aggregate with no GROUP BY returns one row even when nothing matches, with SUM
            // NULL and COUNT 0. Callers should therefore expect a tuple whose total may be null.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                return new Tuple<decimal?, int?>(DataTypeUtil.GetDecimalNullNum(dt.Rows[0][0]), DataTypeUtil.GetIntNullNum(dt.Rows[0][1]));
            }
        }

        /// <summary>
        /// 获取出料单头部信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ProduceOutput GetLocalProduceOutputHead(long id) {
            // Reads one ProduceOutput header by its numeric ID.
            string sql = @"select AccountingUnit_ID,Department_ID,Employee_ID,CreateTime,BatchNumber_ID,ProductLink,Routing_ID,ProductShift_ID,Domain_ID 
from {0} where ID = {1}".FormatWith("ProduceOutput", id);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null when no header has that ID.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                // ID comes from the argument. Only CreateTime is read as nullable; the ID columns
                // all go through GetLongNum.
                ProduceOutput head = new ProduceOutput {
                    ID = id,
                    AccountingUnit_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["AccountingUnit_ID"]),
                    Department_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Department_ID"]),
                    Employee_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Employee_ID"]),
                    CreateTime = DataTypeUtil.GetDateTimeNullData(dt.Rows[0]["CreateTime"]),
                    BatchNumber_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["BatchNumber_ID"]),
                    ProductLink = dt.Rows[0]["ProductLink"].ToString(),
                    Routing_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Routing_ID"]),
                    ProductShift_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["ProductShift_ID"]),
                    Domain_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Domain_ID"]),
                };
                return head;
            }
        }

        /// <summary>
        /// 获取出料单表体信息
        /// </summary>
        /// <param name="produceOutputID"></param>
        /// <returns></returns>
        public static IList<ProduceOutput_Detail> GetLocalProduceOutputDetails(long produceOutputID) {
            // Reads the lines of one output document from Output_Detail, linked by
            // ProduceOutput_ID.
            string sql = @"select ID,Goods_ID,MainNumber 
from {0}
where ProduceOutput_ID = {1}".FormatWith("Output_Detail", produceOutputID);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null, not an empty list, when the document has no lines.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                List<ProduceOutput_Detail> ret = new List<ProduceOutput_Detail>();
                ProduceOutput_Detail detail;
                foreach (DataRow dataRow in dt.Rows) {
                    // ProduceOutput_ID is copied from the argument; Goods_ID and MainNumber use
                    // the nullable converters.
                    detail = new ProduceOutput_Detail {
                        ID = DataTypeUtil.GetLongNum(dataRow["ID"]),
                        ProduceOutput_ID = produceOutputID,
                        Goods_ID = DataTypeUtil.GetLongNullNum(dataRow["Goods_ID"]),
                        MainNumber = DataTypeUtil.GetDecimalNullNum(dataRow["MainNumber"]),
                    };
                    ret.Add(detail);
                }
                return ret;
            }
        }

        /// <summary>
        /// 获取投入单的头部信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ProduceIntake GetLocalProduceIntakeHead(long id) {
            // Same column list and mapping as GetLocalProduceOutputHead, run against
            // ProduceIntake.
            string sql = @"select AccountingUnit_ID,Department_ID,Employee_ID,CreateTime,BatchNumber_ID,ProductLink,Routing_ID,ProductShift_ID,Domain_ID 
from {0} where ID = {1}".FormatWith("ProduceIntake", id);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null when no intake header has that ID.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                ProduceIntake head = new ProduceIntake {
                    ID = id,
                    AccountingUnit_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["AccountingUnit_ID"]),
                    Department_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Department_ID"]),
                    Employee_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Employee_ID"]),
                    CreateTime = DataTypeUtil.GetDateTimeNullData(dt.Rows[0]["CreateTime"]),
                    BatchNumber_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["BatchNumber_ID"]),
                    ProductLink = dt.Rows[0]["ProductLink"].ToString(),
                    Routing_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Routing_ID"]),
                    ProductShift_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["ProductShift_ID"]),
                    Domain_ID = DataTypeUtil.GetLongNum(dt.Rows[0]["Domain_ID"]),
                };
                return head;
            }
        }

        /// <summary>
        /// 获取投入单的详细信息
        /// </summary>
        /// <param name="produceIntakeID"></param>
        /// <returns></returns>
        public static IList<ProduceIntake_Detail> GetLocalProduceIntakeDetails(long produceIntakeID) {
            // Intake lines carry a Number column where output lines carry MainNumber.
            string sql = @"select ID,Goods_ID,Number 
from {0}
where ProduceIntake_ID = {1}".FormatWith("Intake_Detail", produceIntakeID);
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Null when the intake has no lines.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                List<ProduceIntake_Detail> ret = new List<ProduceIntake_Detail>();
                ProduceIntake_Detail detail;
                foreach (DataRow dataRow in dt.Rows) {
                    detail = new ProduceIntake_Detail {
                        ID = DataTypeUtil.GetLongNum(dataRow["ID"]),
                        ProduceIntake_ID = produceIntakeID,
                        Goods_ID = DataTypeUtil.GetLongNullNum(dataRow["Goods_ID"]),
                        Number = DataTypeUtil.GetDecimalNullNum(dataRow["Number"]),
                    };
                    ret.Add(detail);
                }
                return ret;
            }
        }
        /// <summary>
        /// 获取未发送的出料单的ID
        /// </summary>
        /// <returns></returns>
        public static List<long> GetNotSendProduceOutputID() {
            // The list is created before the query but discarded when no document is unsent, so
            // callers get null in that case.
            List<long> ret = new List<long>();
            // IsSend = 0 selects the documents not yet sent.
            string sql = @"select ID 
from {0} where IsSend = 0";
            sql = sql.FormatWith("ProduceOutput");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                foreach (DataRow dataRow in dt.Rows) {
                    ret.Add(DataTypeUtil.GetLongNum(dataRow["ID"]));
                }
                return ret;
            }
        }
        /// <summary>
        /// 获取未发送的出料单的详情
        /// </summary>
        /// <param name="idList">未发送的出料单ID</param>
        /// <returns></returns>
        public static List<ProduceOutputData> GetNotSendProduceOutputByID(List<long> idList) {
            List<ProduceOutputData> ret = new List<ProduceOutputData>();
            // The left join repeats the header columns once per line, so one entry is produced per
            // line. A header with no lines yields one entry whose Goods_ID and MainNumber come
            // from NULL columns. a.IsSend = 0 is checked again, so an ID whose document is already
            // marked sent contributes nothing.
            string sql = @"select a.ID  ,a.AccountingUnit_ID,a.Department_ID,a.Employee_ID,a.CreateTime,a.BatchNumber_ID,a.ProductLink,a.Routing_ID,a.ProductShift_ID,a.Domain_ID,b.Goods_ID,b.MainNumber 
from {0} a left outer join {1} b on a.ID = b.ProduceOutput_ID where a.ID in ({2}) and a.IsSend = 0";
            // The IDs are joined with commas into the IN list, so [4, 9] gives in (4,9).
            sql = sql.FormatWith("ProduceOutput", "Output_Detail", string.Join(",", idList));
            DataTable dt = SqlHelperEx.DoQuery(sql);
            // Returns null when no rows match, while the intake counterpart returns an empty list.
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                ProduceOutputData outputData=null;
                foreach (DataRow dataRow in dt.Rows) {
                    outputData=new ProduceOutputData();
                    outputData.ProduceOutput_ID = DataTypeUtil.GetLongNum(dataRow["ID"]);
                    outputData.AccountingUnit_ID = DataTypeUtil.GetLongNum(dataRow["AccountingUnit_ID"]);
                    outputData.Department_ID = DataTypeUtil.GetLongNum(dataRow["Department_ID"]);
                    outputData.Employee_ID = DataTypeUtil.GetLongNum(dataRow["Employee_ID"]);
                    outputData.CreateTime = DataTypeUtil.GetDateTimeNullData(dataRow["CreateTime"]);
                    outputData.BatchNumber_ID = DataTypeUtil.GetLongNum(dataRow["BatchNumber_ID"]);
                    outputData.ProductLink = dataRow["ProductLink"].ToString();
                    outputData.Routing_ID = DataTypeUtil.GetLongNum(dataRow["Routing_ID"]);
                    outputData.ProductShift_ID = DataTypeUtil.GetLongNum(dataRow["ProductShift_ID"]);
                    outputData.Domain_ID = DataTypeUtil.GetLongNum(dataRow["Domain_ID"]);
                    outputData.Goods_ID = DataTypeUtil.GetLongNullNum(dataRow["Goods_ID"]);
                    outputData.MainNumber = DataTypeUtil.GetDecimalNullNum(dataRow["MainNumber"]);
                    ret.Add(outputData);
                }
                return ret;
            }
        }

        /// <summary>
        /// 获取未发送的投入单的ID
        /// </summary>
        /// <returns></returns>
        public static List<long> GetNotSendProduceIntakeID() {
            List<long> ret = new List<long>();
            string sql = @"select ID 
from {0} where IsSend = 0";
            sql = sql.FormatWith("ProduceIntake");
            DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0) {
                return null;
            } else {
                foreach (DataRow dataRow in dt.Rows) {
                    ret.Add(DataTypeUtil.GetLongNum(dataRow["ID"]));
                }
                return ret;
            }
        }

        /// <summary>
        /// 获取未发送的投入单的详情
        /// </summary>
        /// <param name="inputType">投入类型</param>
        /// <returns></returns>
        public static List<ProduceOutputData> GetNotSendProduceIntakeByID(InputType inputType) {
            List<ProduceOutputData> ret = new List<ProduceOutputData>();
            // Intake headers and lines are loaded into ProduceOutputData: the header ID goes into
            // ProduceOutput_ID and the line's Number into MainNumber. Times, OutGoods_ID,
            // OutGoodsNum and ProductDate are filled only here.
            string sql = @"select a.ID  ,a.AccountingUnit_ID,a.Department_ID,a.Employee_ID,a.CreateTime,a.BatchNumber_ID,a.ProductLink,a.Routing_ID,a.ProductShift_ID,a.Domain_ID,b.Goods_ID,b.Number,b.Times,a.OutGoods_ID,a.OutGoodsNum,b.ProductDate 
from {0} a left outer join {1} b on a.ID = b.ProduceIntake_ID where a.IsSend = 0 and a.InputType='{2}'";
            // inputType is written by its enum name inside quotes, so the stored InputType values
            // must match the names exactly.
            sql = sql.FormatWith("ProduceIntake", "Intake_Detail", inputType.ToString());
            DataTable dt = SqlHelperEx.DoQuery(sql);
            if (dt.Rows.Count == 0) {
                // An empty list, not null, when nothing is unsent.
                return new List<ProduceOutputData>();
            } else {
                ProduceOutputData outputData = null;
                // One entry per intake line; a header without lines still yields one entry, with
                // null line fields.
                foreach (DataRow dataRow in dt.Rows) {
                    outputData = new ProduceOutputData();
                    outputData.ProduceOutput_ID = DataTypeUtil.GetLongNum(dataRow["ID"]);
                    outputData.AccountingUnit_ID = DataTypeUtil.GetLongNum(dataRow["AccountingUnit_ID"]);
                    outputData.Department_ID = DataTypeUtil.GetLongNum(dataRow["Department_ID"]);
                    outputData.Employee_ID = DataTypeUtil.GetLongNum(dataRow["Employee_ID"]);
                    outputData.CreateTime = DataTypeUtil.GetDateTimeNullData(dataRow["CreateTime"]);
                    outputData.BatchNumber_ID = DataTypeUtil.GetLongNum(dataRow["BatchNumber_ID"]);
                    outputData.ProductLink = dataRow["ProductLink"].ToString();
                    outputData.Routing_ID = DataTypeUtil.GetLongNum(dataRow["Routing_ID"]);
                    outputData.ProductShift_ID = DataTypeUtil.GetLongNum(dataRow["ProductShift_ID"]);
                    outputData.Domain_ID = DataTypeUtil.GetLongNum(dataRow["Domain_ID"]);
                    outputData.Goods_ID = DataTypeUtil.GetLongNullNum(dataRow["Goods_ID"]);
                    outputData.MainNumber = DataTypeUtil.GetDecimalNullNum(dataRow["Number"]);
                    outputData.Times = DataTypeUtil.GetDecimalNullNum(dataRow["Times"]);
                    outputData.OutGoods_ID = DataTypeUtil.GetLongNullNum(dataRow["OutGoods_ID"]);
                    outputData.OutGoodsNum = DataTypeUtil.GetDecimalNullNum(dataRow["OutGoodsNum"]);
                    outputData.ProductDate = DataTypeUtil.GetDateTimeNullData(dataRow["ProductDate"]);
                    ret.Add(outputData);
                }
                return ret;
            }
        }
        /// <summary>
        /// 获取所有小车
        /// </summary>
        /// <returns></returns>
       public static List<LittleCar> GetAllLocalLittleCar() {
            // Delegates to the generic reader with the LittleCar query; the result is never null.
            return GetNameWeight<LittleCar>(LittleCarSql_NoWhere);
       }

       /// <summary>
       /// Works for any type that implements INameWeight and has a public parameterless
       /// constructor. The query must return ERP_ID, RowVersion, Name and Weight in that order.
       /// </summary>
       private static List<T> GetNameWeight<T>(string sql) where T : INameWeight, new() {
           DataTable dt = SqlHelperEx.DoQuery(sql);
           if (dt.Rows.Count == 0) {
               return new List<T>();
           } else {
               List<T> lst = new List<T>();
               T item;
               string weight;
               foreach (DataRow dr in dt.Rows) {
                   item = new T();
                   // Integers are parsed from the column text, so a NULL ERP_ID or RowVersion
                   // gives an empty string, and int.Parse throws FormatException.
                   item.ERP_ID = int.Parse(dr[0].ToString());
                   item.RowVersion = int.Parse(dr[1].ToString());
                   item.Name = dr[2].ToString();
                   weight = dr[3].ToString();
                   // An empty Weight text, which is what a NULL column gives, leaves Weight at
                   // whatever new T() set. Otherwise decimal.Parse reads the text using the
                   // current culture.
                   if (!string.IsNullOrEmpty(weight)) {
                       item.Weight = decimal.Parse(weight);
                   }
                   lst.Add(item);
               }
               return lst;
           }
       }
       /// <summary>
        /// 获取所有磅杆
        /// </summary>
        /// <returns></returns>
       public static List<Pole> GetAllLocalPole() {
           // The same generic reader, over the Pole table.
           return GetNameWeight<Pole>(PoleSql_NoWhere);            
        }
       /// <summary>
       /// 获取所有托盘
       /// </summary>
       /// <returns></returns>
       public static List<Dish> GetAllLocalDish() {
           // The same generic reader, over the Dish table.
           return GetNameWeight<Dish>(DishSql_NoWhere);   
        }

       /// <summary>
       /// 获取所有班组与仓库对应的行版本号
       /// </summary>
       /// <returns></returns>
       public static List<PSInfo> GetAllLocalPSInfoVersion() {
           // Reads ProductShift_ID and RowVersion of every PSInfo row; an empty table gives an
           // empty list.
           DataTable dt = SqlHelperEx.DoQuery(PSInfoSql_NoWhere);
           if (dt.Rows.Count == 0) {
               return new List<PSInfo>();
           } else {
               List<PSInfo> lst = new List<PSInfo>();
               PSInfo item;
               string occer;
               foreach (DataRow dr in dt.Rows) {
                   item = new PSInfo();
                   occer = dr[0].ToString();
                   // A NULL shift ID leaves ProductShift_ID at its PSInfo default. RowVersion must
                   // be numeric text, or int.Parse throws.
                   if (!string.IsNullOrEmpty(occer)) {
                       item.ProductShift_ID = int.Parse(occer);
                   }
                   item.RowVersion = int.Parse(dr[1].ToString());
                   lst.Add(item);
               }
               return lst;
           }
        }
       /// <summary>
       /// 通过指定的班组获取班组仓库详情
       /// </summary>
       /// <param name="productShift_ID">班组Id</param>
       /// <returns></returns>
       public static List<PSInfo> GetAllLocalPSInfo(long productShift_ID) {
           // Reads the store and setting columns of every PSInfo row for one shift; the shift ID
           // is a long and is formatted unquoted.
           DataTable dt = SqlHelperEx.DoQuery(string.Format("select Store_ID,TareSet,BillSet,WindowSet,GoodsInStore_ID from PSInfo where ProductShift_ID = {0}", productShift_ID));
           if (dt.Rows.Count == 0) {
               return new List<PSInfo>();
           } else {
               List<PSInfo> lst = new List<PSInfo>();
               PSInfo item;
               string occer,weight;
               foreach (DataRow dr in dt.Rows) {
                   item = new PSInfo();
                   occer = dr[0].ToString();
                   // A NULL Store_ID is skipped rather than parsed; the three setting columns
                   // become empty strings when NULL.
                   if (!string.IsNullOrEmpty(occer)) {
                       item.Store_ID = int.Parse(occer);
                   }
                   item.TareSet = dr[1].ToString();
                   item.BillSet = dr[2].ToString();
                   item.WindowSet = dr[3].ToString();
                   // ProductShift_ID is taken from the argument because the query does not select
                   // it.
                   item.ProductShift_ID = productShift_ID;
                   weight = dr[4].ToString();
                   // The fifth column, GoodsInStore_ID, is parsed only when present; the variable
                   // weight is reused to hold its text.
                   if (!string.IsNullOrEmpty(weight)) {
                       item.GoodsInStore_ID = int.Parse(weight);
                   }
                   lst.Add(item);
               }
               return lst;
           }
        }
       /// <summary>
        /// 获取所有记录方案的行版本号
        /// </summary>
        /// <returns></returns>
       public static List<BomSet> GetBomSetRowVersion() {
           // Reads BomSet_ID and RowVersion of every BomSet row. Both are parsed as int, so a NULL
           // in either throws FormatException; an empty table gives an empty list.
           DataTable dt = SqlHelperEx.DoQuery("select BomSet_ID,RowVersion from BomSet");
           if (dt.Rows.Count == 0) {
               return new List<BomSet>();
           } else {
               List<BomSet> lst = new List<BomSet>();
               BomSet item;
               foreach (DataRow dr in dt.Rows) {
                   item = new BomSet();
                   item.BomSet_ID = int.Parse(dr[0].ToString());
                   item.RowVersion = int.Parse(dr[1].ToString());
                   lst.Add(item);
               }
               return lst;
           }
       }
       #endregion
    }
}
