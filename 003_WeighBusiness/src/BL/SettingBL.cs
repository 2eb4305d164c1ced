/*
 * Keeps one settings row in table T_S, with the recent user in column A and the settings text in
 * column B. Load reads the row with the lowest ID, or builds defaults with the recent user
 * "1|system" when the table is empty. Save inserts when the converted setting's ID is 0 and
 * updates that row otherwise. Passing false to Load or Save limits the work to column A, which is
 * how UpdateRecentUser changes only the recent user. Insert and Update each run their statement in
 * their own transaction and throw ApplicationException when it fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using System.Data;
using WeighBusiness.Utils.SqlUtils;
using Utils.Datas;


namespace WeighBusiness.BL
{
    public class SettingBL
    {
        /// <summary>
        /// Both queries take only the row with the lowest ID through "first 1"; the short query
        /// leaves out column B, so a partial load never reads the settings text.
        /// </summary>
        const string LoadAllSql = "select first 1 ID,A,B from {0} order by ID";
        const string LoadRrecentSql = "select first 1 ID,A from {0} order by ID";
        public static SettingData Load(bool loadAll = true)
        {
            var querySql = loadAll ? LoadAllSql : LoadRrecentSql;
            var tempSql = querySql.FormatWith("T_S");
            var dt = SqlHelperEx.DoQuery(tempSql);
            // An empty table is not an error: the defaults go through the same ToSettingData
            // conversion as a stored row.
            if (dt.Rows.Count == 0)
                return SettingDataEx.ToSettingData(new Setting() { RecentUser = "1|system" }, loadAll);
            else
                return SettingDataEx.ToSettingData(GetUseSetting(dt.Rows[0], loadAll), loadAll);
        }

        private static Setting GetUseSetting(DataRow row, bool loadAll)
        {
            Setting s = new Setting();
            s.ID = row["ID"].GetLongNum();
            s.RecentUser = row["A"].ToString();
            // Without loadAll, Settings stays unset, because the short query has no B column and
            // reading row["B"] would throw.
            if (loadAll)
                s.Settings = row["B"].ToString();
            return s;
        }

        public static void Save(SettingData setting, bool saveAll)
        {
            var s = SettingDataEx.ToSetting(setting);
            // An ID of 0 means no row has been stored yet, as when Load found the table empty.
            if (s.ID == 0)
                Insert(s);
            else
                Update(s, saveAll);
        }

        public static void UpdateRecentUser(long recentUserID, string recentUserName)
        {
            // Loading without column B pairs with the partial Save below, so only A is written and
            // the stored settings text stays as it was.
            var s = Load(false);
            s.RecentUserID = recentUserID;
            s.RecentUserName = recentUserName;
            // Save adds the settings row when there is none yet, so there is an ID to update.
            Save(s, false);
        }


        private static void Insert(Setting config)
        {
            var tableName = "T_S";
            string[] columns = { "A", "B" };
            string[] values ={
                            config.RecentUser,
                            config.Settings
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
            // The helper is disposed after its commit or rollback, and only then is the failure
            // raised to the caller.
            if (!result)
                throw new ApplicationException("保存配置文件出错");
        }

        private static void Update(Setting config, bool updateAll = true)
        {
            var tableName = "T_S";
            var keyField = "ID";
            var keyValue = config.ID.ToString();

            var dic = new Dictionary<string, string>();

            dic.Add("A", config.RecentUser);
            // B is written only for a full save, which matches a Load(false) that never filled
            // Settings.
            if (updateAll)
                dic.Add("B", config.Settings);

            string tempSql = UpdateUtil.GetUpdateString(tableName, keyField, keyValue, dic);

            var result = true;
            using (var sqlHelper = new SqlHelperEx())
            {
                sqlHelper.CreateTransaction();
                sqlHelper.ExecuteNonQuery(tempSql, out result);
                if (result)
                    sqlHelper.Commit();
                else
                    sqlHelper.Rollback();
            }
            if (!result)
                throw new ApplicationException("保存配置文件出错");
        }
    }
}
