/*
 * Entity mapped to the T_S table, holding the two stored strings RecentUser and Settings that
 * SettingDataEx converts to and from SettingData.
 */
using Utils.Security;

namespace WeighBusiness.BO
{
    public class Setting : Base
    {
        public override string TableName
        {
            get { return "T_S"; }
        }

        public string RecentUser { get; set; }

        public string Settings { get; set; }
    }
}
