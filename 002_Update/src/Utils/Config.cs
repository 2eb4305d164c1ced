/*
 * Keeps the terminal's settings in static properties, loaded once from SettingBL.Load(true) when
 * the class is first used and written back only when Save calls SettingBL.Save(setting, true). The
 * setters change only the in-memory values. The stored dictionary maps keys "1" to "5" to the
 * system IP, the accounting unit ID and name, the terminal ID and the workshop, and InitConfig
 * reads the same keys back. The recent user ID and name are separate fields of the setting record,
 * and Ticket is never saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Update.Utils
{
    public static class Config
    {
        public const string TerminalSystemUserName = "system";
        public static readonly string LoginAddress = "http://localhost:2000/MainSystem/LoginService.svc";
        public static readonly string WeighAddress = "http://localhost:2000/MainSystem/O/Breed/WeighTerminalService.svc";
        /// <summary>
        /// 本地计量终端ID
        /// </summary>
        public static long TerminalID { get; private set; }

        /// <summary>
        /// Record ID read from the stored settings; it is not exposed and goes back out only
        /// through GetSetting, so Save passes on the ID that was loaded.
        /// </summary>
        private static long ID;

        /// <summary>
        /// 本地记录的最近登陆用户ID
        /// </summary>
        public static long RecentUserID { get; private set; }

        /// <summary>
        /// 本地记录的最近登陆用户名
        /// </summary>
        public static string RecentUserName { get; private set; }

        /// <summary>
        /// 本地记录的系统IP
        /// </summary>
        public static string SystemIP { get; private set; }

        /// <summary>
        /// 本地记录的核算单元ID
        /// </summary>
        public static long AccountingUnit_ID { get; private set; }

        /// <summary>
        /// 本地记录的核算单元名
        /// </summary>
        public static string AccountingUnit_Name { get; private set; }

        /// <summary>
        /// 本地记录的车间
        /// </summary>
        public static string Workshop { get; private set; }

        /// <summary>
        /// 登陆Ticket
        /// </summary>
        public static string Ticket { get; set; }

        static Config()
        {
            // TerminalID is set to 0 before loading, so it stays 0 when the stored settings have
            // no key "4".
            SetTerminalID(0);
            var setting = WeighBusiness.BL.SettingBL.Load(true);
            ID = setting.ID;
            SetRecentUser(setting.RecentUserID, setting.RecentUserName);
            InitConfig(setting.Setting);
        }

        private static void SetRecentUser(long recentUserID, string recentUserName)
        {
            RecentUserID = recentUserID;
            RecentUserName = recentUserName;
        }

        public static void SetSystemIP(string ip)
        {
            SystemIP = ip;
        }

        public static void SetAccountingUnit(long accountingUnitID, string accountingUnitName)
        {
            AccountingUnit_ID = accountingUnitID;
            AccountingUnit_Name = accountingUnitName;
        }

        public static void SetTerminalID(long terminalID)
        {
            TerminalID = terminalID;
        }

        public static void SetWorkshop(string workshop)
        {
            Workshop = workshop;
        }

        public static void Save()
        {
            var setting = GetSetting();
            WeighBusiness.BL.SettingBL.Save(setting, true);
        }

        private static WeighBusiness.BO.SettingData GetSetting()
        {
            WeighBusiness.BO.SettingData ret = new WeighBusiness.BO.SettingData();
            ret.ID = ID;
            ret.RecentUserID = RecentUserID;
            ret.RecentUserName = RecentUserName;
            ret.Setting = new Dictionary<string, string>();
            // These keys must match the ones read in InitConfig; for example, AccountingUnit_ID 12
            // is written as "12" and parsed back to 12 on the next load.
            ret.Setting.Add("1", SystemIP);
            ret.Setting.Add("2", AccountingUnit_ID.ToString());
            ret.Setting.Add("3", AccountingUnit_Name);
            ret.Setting.Add("4", TerminalID.ToString());
            ret.Setting.Add("5", Workshop);
            return ret;
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves the property as it was, which is 0 or
        /// null on first load. A stored "2" or "4" that is not a valid long makes long.Parse throw,
        /// and because this runs from the static constructor, the first use of Config then fails
        /// with TypeInitializationException.
        /// </summary>
        private static void InitConfig(Dictionary<string, string> setting)
        {
            if (setting.Keys.Contains("1")) SystemIP = setting["1"];
            if (setting.Keys.Contains("2")) AccountingUnit_ID = long.Parse(setting["2"]);
            if (setting.Keys.Contains("3")) AccountingUnit_Name = setting["3"];
            if (setting.Keys.Contains("4")) TerminalID = long.Parse(setting["4"]);
            if (setting.Keys.Contains("5")) Workshop = setting["5"];
        }
    }
}
