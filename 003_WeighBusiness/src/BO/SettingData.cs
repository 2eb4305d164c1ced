/*
 * Holder of the decoded settings: an ID, the recent user's ID and name, and a key-value dictionary
 * that stays null when ToSettingData runs with all set to false.
 */
using System.Collections.Generic;
using WeighBusiness.Utils;

namespace WeighBusiness.BO
{
    public class SettingData
    {
        public long ID { get; set; }

        public long RecentUserID { get; set; }

        /// <summary>
        /// 记录最近登录用户名
        /// </summary>
        public string RecentUserName { get; set; }

        public Dictionary<string, string> Setting { get; set; }
    }
}
