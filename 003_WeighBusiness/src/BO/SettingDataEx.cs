/*
 * Converts between the stored Setting row and SettingData. Reading runs each stored string through
 * SecurityUtil.ChangeBack, then parses the recent user as "id|name" and the other settings as one
 * "key=value" entry per line. Writing builds the same formats and runs them through
 * SecurityUtil.Change. Parsing and building share the Pair and ConfigSplit characters, so changing
 * either one stops values already stored from parsing the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utils.Security;

namespace WeighBusiness.BO
{
    public static class SettingDataEx 
    {
        #region 常量

        private const char Pair = '|';

        private const char ConfigSplit = '=';

        #endregion

        /// <summary>
        /// With all false, only ID and the recent user are filled and Setting stays null. ToSetting
        /// later turns that null dictionary into an empty settings string.
        /// </summary>
        public static SettingData ToSettingData(this Setting setting , bool all = true)
        {
            SettingData  result = new SettingData();
            result.ID = setting.ID;
            //解密读取最近登录用户
            string recentUser = SecurityUtil.ChangeBack(setting.RecentUser , string.Empty);

            SetRecentUser(recentUser , result);
            //是否解析其它配置信息
            if (all)
            {
                //解密读取其他设置
                string configs = SecurityUtil.ChangeBack(setting.Settings , string.Empty);
                //设置其它设置
                SetSettings(configs , result);
            }
            return result;
        }

        public static Setting ToSetting(this SettingData data)
        {
            Setting setting = new Setting();
            setting.ID = data.ID;
            string recentUser = GetRecentUser(data.RecentUserID , data.RecentUserName);
            setting.RecentUser = SecurityUtil.Change(recentUser , string.Empty);

            string configs = GetConfigs(data.Setting);
            setting.Settings = SecurityUtil.Change(configs , string.Empty);
            return setting;
        }

        #region 辅助函数

        //设置SettingData中RecentUser数据。
        private static void SetRecentUser(string recentUser , SettingData data)
        {
            if (recentUser.IsNullOrEmpty())
            {
                SetDefaultRecentUser(data);
                return;
            }

            // The stored text needs exactly two parts with a numeric first part: "5|alice" gives
            // ID 5 and name "alice". Both "x|alice" and a name containing '|', such as "5|a|b",
            // fall through to the default of 1 and "system".
            string[] split = recentUser.Split(Pair);
            if (split.Length == 2)
            {
                long recentUserID;
                if (long.TryParse(split[0] , out recentUserID))
                {
                    data.RecentUserID = recentUserID;
                    data.RecentUserName = split[1];
                    return;
                }
            }
            SetDefaultRecentUser(data);
        }

        private static void SetSettings(string configs , SettingData data)
        {
            data.Setting = new Dictionary<string, string>();

            string[] configItem = configs.Split(new string[] { Environment.NewLine } , StringSplitOptions.RemoveEmptyEntries);
            if (configItem == null || configItem.Length == 0) return;

            foreach (var item in configItem)
            {

                // The count of 2 splits only at the first '=', so "url=a=b" gives key "url" and
                // value "a=b". Lines without '=' or with an empty key are skipped, and a repeated
                // key keeps its last value.
                string[] keyValue = item.Split(new char[] { ConfigSplit }, 2);
                if (keyValue.Length != 2 || keyValue[0].IsNullOrEmpty()) continue;

                data.Setting[keyValue[0]] = keyValue[1];
            }
        }

        private static void SetDefaultRecentUser(SettingData data)
        {
            data.RecentUserID = 1;
            data.RecentUserName = "system";
        }

        private static string GetRecentUser(long recentUserID , string recentUserName)
        {
            return string.Concat(recentUserID , Pair , recentUserName);
        }

        //将Dictionary里的内容转状成字符串。
        private static string GetConfigs(Dictionary<string , string> dictionary)
        {
            if (dictionary == null || dictionary.Count == 0) return string.Empty;

            StringBuilder strBuilder = new StringBuilder();

            bool isFirst = true;
            // A newline goes before every entry but the first, so {a:1, b:2} becomes "a=1", a
            // newline, then "b=2", with no trailing newline. This matches the newline split in
            // SetSettings.
            foreach (var item in dictionary)
            {
                if (isFirst) isFirst = false;
                else strBuilder.Append(Environment.NewLine);

                strBuilder.Append(item.Key).Append(ConfigSplit).Append(item.Value);
            }
            return strBuilder.ToString();
        }
        #endregion
    }
}
