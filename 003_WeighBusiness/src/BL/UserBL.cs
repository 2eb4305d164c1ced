/*
 * Manages local user rows in table T_U and the user logged in on the terminal. Save sends a user
 * with a positive ID to Update and any other user to Insert. Update reloads the stored user,
 * builds name/value pairs for the changed columns, and writes them in a transaction that can also
 * run a step supplied by the caller before commit. LoginTerminal encodes the entered password the
 * same way EncodeUserPassword does and compares it with the stored one. On a match it keeps that
 * user in the static CurrentUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;
using Utils.Security;
using WeighBusiness.Utils;
namespace WeighBusiness.BL
{
    public class UserBL
    {
        public const String EncryptionKey = "";
        #region Load
        /// <summary>
        /// 载入用户
        /// </summary>
        public static User Load(String userName)
        {
            var tempUser = LocalQueryUtil.GetLocalUser(userName);
            return tempUser;
        }
        /// <summary>
        /// 载入用户
        /// </summary>
        public static User Load(long userID)
        {
            var tempUser = LocalQueryUtil.GetLocalUser(userID);
            return tempUser;
        }
        #endregion

        #region 系统使用
        /// <summary>
        /// 编码用户密码
        /// </summary>
        public static String EncodeUserPassword(String userPassword)
        {
            // A null password is encoded as the empty string instead of failing.
            userPassword = userPassword ?? String.Empty;
            return userPassword.EncodeUnicodePwd().ToUnicodeString();
        }

        /// <summary>
        /// 编码系统用户密码
        /// </summary>
        public static String EncodeSystemUserPassword(String systemUserPassword)
        {
            systemUserPassword = systemUserPassword ?? String.Empty;
            return SecurityUtil.Change(systemUserPassword, EncryptionKey);
        }

        /// <summary>
        /// 保存用户
        /// </summary>
        public static bool Save(User user, bool 修改用户密码 = true)
        {
            // An ID of 0 or a negative ID is treated as a new user.
            if (user.ID > 0)
                return Update(user, 修改用户密码);
            else
                return Insert(user);
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="user"></param>
        /// <param name="修改用户密码"></param>
        /// <param name="OperateInTransaction">需要在事务中进行的操作</param>
        /// <returns></returns>
        public static bool Update(User user, bool 修改用户密码 = true, Func<SqlHelperEx, User, bool> OperateInTransaction = null)
        {
            // If Load returns null for this ID, GetNeedUpdateItems throws NullReferenceException
            // when it reads oldUser.
            User oldUser = Load(user.ID);
            IList<string> list = GetNeedUpdateItems(user, oldUser, 修改用户密码);

            // With 修改用户密码 false and nothing changed, this returns true without opening a
            // transaction, so OperateInTransaction is not run either.
            if (list.Count == 0)//没有数据修改
                return true;
            var tempSql = UpdateUtil.GetUpdateString("T_U", "ID", user.ID.ToString(), list.ToArray());
            var result = true;
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                sqlHelper.ExecuteNonQuery(tempSql, out result);
                if (!result)
                {
                    // Returning from inside the using block still disposes the helper after the
                    // rollback.
                    sqlHelper.Rollback();
                    return false;
                }
                // The callback gets this helper and its open transaction, so its writes commit or
                // roll back together with the user update; if it returns false, both are rolled
                // back.
                if (OperateInTransaction != null)//需要在事务中进行的操作
                {
                    result = OperateInTransaction(sqlHelper, user);
                }
                if (result)
                    sqlHelper.Commit();
                else
                    sqlHelper.Rollback();
            }
            return result;
        }
        /// <summary>
        /// 插入用户
        /// </summary>
        private static bool Insert(User user)
        {
            var tableName = "T_U";
            // Columns and values pair by position. The password is written as given, so
            // LoginTerminal can only match it if it was stored in EncodeUserPassword's form.
            string[] columns ={ "ERP_User_Name", "ERP_User_Password", 
                                  "ERP_User_ID", 
                                  "IsDomainManager", "UrlPath", "IsAdmin" };
            string[] values ={
                            user.ERP_User_Name,
                            user.ERP_User_Password,
                            user.ERP_User_ID.ToString(),
                            user.IsDomainManager.ToString(),
                            user.UrlPath,
                            user.IsAdmin.ToString()
                        };
            var tempSql = InsertUtil.GetInsertSql(tableName, columns, values);

            var result = false;
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                sqlHelper.ExecuteNonQuery(tempSql, out result);

                if (!result)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();

            }
            return result;
        }
        /// <summary>
        /// 获取需要修改的项
        /// </summary>
        private static IList<string> GetNeedUpdateItems(User user, User oldUser, bool 修改用户密码)
        {
            // Builds alternating column names and new values. For example, if only IsAdmin changed
            // from False to True, the result is ["IsAdmin", "True"].
            IList<string> list = new List<string>();
            if (user.ERP_User_Name != oldUser.ERP_User_Name)
            {
                list.Add("ERP_User_Name");
                list.Add(user.ERP_User_Name);
            }
            // The password is added whenever 修改用户密码 is true, even if it is unchanged, because it
            // is never compared with the stored value.
            if (修改用户密码)
            {
                list.Add("ERP_User_Password");
                list.Add(user.ERP_User_Password);
            }
            if (user.UrlPath != oldUser.UrlPath)
            {
                list.Add("UrlPath");
                list.Add(user.UrlPath);
            }
            if (user.IsAdmin != oldUser.IsAdmin)
            {
                list.Add("IsAdmin");
                list.Add(user.IsAdmin.ToString());
            }
            if (user.IsDomainManager != oldUser.IsDomainManager)
            {
                list.Add("IsDomainManager");
                list.Add(user.IsDomainManager.ToString());
            }
            if (user.ERP_User_ID != oldUser.ERP_User_ID)
            {
                list.Add("ERP_User_ID");
                list.Add(user.ERP_User_ID.ToString());
            }
            return list;
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="userID"></param>
        public static bool Delete(long userID)
        {
            // Deletes by row ID in its own transaction and returns whether the statement
            // succeeded.
            var sql = FireBirdUtil.SqlUtils.SqlUtil.GetDeleteSql("T_U", "where id=" + userID.ToString());
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                bool re;
                sqlHelper.ExecuteNonQuery(sql, out re);
                if (!re)
                    sqlHelper.Rollback();
                else
                    sqlHelper.Commit();
                return re;
            }
        }
        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        public static bool Exist(string userName)
        {
            // Doubling single quotes keeps a name such as a'b inside the SQL string literal, and a
            // null name is looked up as the empty name.
            var safeUserName = (userName ?? string.Empty).Replace("'", "''");
            var tempSql = "select count(1) from {0} where ERP_User_Name='{1}'".FormatWith("T_U", safeUserName);
            var count = 0;
            using (SqlHelperEx sqlHelper = new SqlHelperEx())
            {
                count = sqlHelper.Query<int>(tempSql, obj => (int)obj);
            }
            var result = count > 0;
            return result;
        }
        #endregion
        #region 终端使用
        /// <summary>
        /// 当前用户
        /// </summary>
        private static User _CurrentUser;

        /// <summary>
        /// Gets or sets the current user. 
        /// </summary>
        /// <value>The current user.</value>
        public static User CurrentUser
        {
            get { return _CurrentUser; }
            set { _CurrentUser = value; }
        }

        /// <summary>
        /// 登陆终端系统
        /// </summary>
        public static bool LoginTerminal(string userName, string userPassword)
        {
            userPassword = userPassword ?? String.Empty;
            // This is the same encoding as EncodeUserPassword, so the result can be compared with
            // the stored ERP_User_Password.
            var userUnicodePwdTemp = userPassword.EncodeUnicodePwd().ToUnicodeString();

            var loginUser = UserBL.Load(userName);
            if (loginUser == null)
            {
                // An unknown name throws LoginError, while a wrong password only returns false.
                throw new LoginError("用户“{0}”不存在".FormatWith(userName));
            }

            var result = userUnicodePwdTemp == loginUser.ERP_User_Password;
            if (result)//登陆成功
            {
                // On success the user is flagged OffLine and becomes CurrentUser; on failure
                // CurrentUser keeps its previous value.
                loginUser.OffLine = true;
                _CurrentUser = loginUser;
            }
            return result;
        }
        #endregion
    }
}
