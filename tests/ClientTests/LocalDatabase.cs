using System.Data;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientTests
{
    /// <summary>
    /// The local database of the test App.config, its tables made by CreateUtil and emptied.
    /// </summary>
    static class LocalDatabase
    {
        public static void Reset()
        {
            Assert.Equal(string.Empty, CreateUtil.CreateDataBaseAndTable());
            using (var helper = new SqlHelperEx())
            {
                helper.CreateTransaction();
                foreach (DataRow row in helper.Query("select trim(rdb$relation_name) from rdb$relations where rdb$system_flag = 0").Rows)
                    helper.ExecuteNonQuery("delete from " + row[0]);
                helper.Commit();
            }
        }
    }
}
