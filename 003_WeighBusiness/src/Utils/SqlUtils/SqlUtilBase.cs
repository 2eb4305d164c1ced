/*
 * Checks whether the local database, and a given table inside it, exist, always against the path
 * in TableNames.数据库.
 */
using FireBirdUtil.SqlUtils;

namespace WeighBusiness.Utils.SqlUtils
{
    public class SqlUtilBase
    {
        public static bool IsDatabaseExist()
        {
            return SQLExecuteUtil.IsDatabaseExist(TableNames.数据库);
        }

        public static bool IsTableExist(string tableName)
        {
            return SQLExecuteUtil.IsTableExist(TableNames.数据库, tableName);
        }
    }
}
