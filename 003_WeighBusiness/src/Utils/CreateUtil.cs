/*
 * Creates the database file and the application's tables, and reports failures either as a bool
 * with an error message or as a message string for the user. CreateDataBaseAndTable runs the
 * database step and then the table step, stopping at the first one that fails; CreateTableIfNeed
 * runs only the table step. The parameterless overloads throw the message away. For the
 * string-returning methods, an empty string means success.
 */
using System;
using System.IO;
using FireBirdUtil.SqlUtils;
using WeighBusiness.BO.CreateTables;

namespace WeighBusiness.Utils
{
    /// <summary>
    /// 从DatabaseCreator中抽出来的数据表创建工具
    /// </summary>
    public class CreateUtil
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string ConnectionStr
        {
            // The connection uses the same path (TableNames.数据库) that CreateDataBaseIfNotExist creates.
            get { return SQLExecuteUtil.GetConnectionString(TableNames.数据库); }
        }

        /// <summary>
        /// 创建数据库和数据表
        /// </summary>
        /// <returns></returns>
        public static string CreateDataBaseAndTable()
        {
            // The table step is skipped when the database step fails, and the returned text then
            // names the database failure.
            try
            {
                string errorMessage;
                bool result = CreateDataBaseIfNotExist(out errorMessage);
                if (!result)
                {
                    return "数据库创建失败" + Environment.NewLine + errorMessage;
                }
                result = CreateTableIfNotExist(out errorMessage);
                if (!result) return "数据表创建失败" + Environment.NewLine + errorMessage;
            }
            catch (Exception e)
            {
                // Exceptions that escape, which mainly come from the table creators since the
                // database step catches its own, are returned with only their message text. The
                // database step instead keeps the full e.ToString().
                return "在创建数据库时碰到错误：" + e.Message;
            }
            // The empty string tells the caller that both steps succeeded.
            return string.Empty;
        }
        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <returns></returns>
        public static bool CreateDataBaseIfNotExist()
        {
            string errorMessage;
            return CreateDataBaseIfNotExist(out errorMessage);
        }
        /// <summary>
        /// 创建数据库文件
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool CreateDataBaseIfNotExist(out string errorMessage)
        {
            // errorMessage is empty on success; on failure it holds the full exception text,
            // including the stack trace.
            errorMessage = string.Empty;
            try
            {
                // The path is treated as a file, so the directory ensured here is its parent
                // (by default C:\CowOutputClient, with "Datas" the file name).
                string dirStr = new FileInfo(TableNames.数据库).Directory.FullName;
                // The parent directory is created first, so the database file can be written into
                // a folder that does not exist yet.
                if (!Directory.Exists(dirStr))
                {
                    Directory.CreateDirectory(dirStr);
                }

                SQLExecuteUtil.CreateDataBaseIfNotExist(TableNames.数据库);

                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.ToString();
                return false;
            }
        }
        /// <summary>
        /// 创建数据表
        /// </summary>
        /// <returns></returns>
        public static string CreateTableIfNeed()
        {
            try
            {
                string errorMessage;
                // Unlike CreateDataBaseAndTable, this does not create the database file or its
                // directory first.
                bool result = CreateTableIfNotExist(out errorMessage);
                if (!result) return "数据表创建失败" + Environment.NewLine + errorMessage;
            }
            catch (Exception e)
            {
                return "在创建数据表时碰到错误：" + e.Message;
            }
            return string.Empty;
        }
        /// <summary>
        /// 创建数据表
        /// </summary>
        /// <returns></returns>
        public static bool CreateTableIfNotExist()
        {
            // Exceptions thrown by a table creator are not caught here and reach the caller.
            string errorMessage;
            return CreateTableIfNotExist(out errorMessage);
        }
        /// <summary>
        /// 创建数据表
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool CreateTableIfNotExist(out string errorMessage)
        {
            errorMessage = string.Empty;
            // The tables are created in a fixed order, and each creator is given its table name as
            // written, such as "T_U" for CreateUserTable. The first Create that fails ends the
            // method, and errorMessage then holds that creator's message.
            var createWeightInfo = new CreateWeightInfo("WeightInfo");
            if (!createWeightInfo.Create(out errorMessage)) return false;
            var createUserTable = new CreateUserTable("T_U");
            if (!createUserTable.Create(out errorMessage)) return false;
            var createEmployeeTable = new CreateEmployeeTable("WpfUser");
            if (!createEmployeeTable.Create(out errorMessage)) return false;
            var createProductPlan = new CreateProductPlanTable("ProductPlan");
            if (!createProductPlan.Create(out errorMessage)) return false;
            var createButcherDetail = new CreateButcherDetail("ButcherDetail");
            if (!createButcherDetail.Create(out errorMessage)) return false;
            var createProductBatch = new CreateProductBatchTable("ProductBatch");
            if (!createProductBatch.Create(out errorMessage)) return false;
            var createProductCatalog = new CreateProductCatalog("ProductCatalog");
            if (!createProductCatalog.Create(out errorMessage)) return false;
            var createProductCatalog_Detail = new CreateProductCatalog_Detail("Catalog_Detail");
            if (!createProductCatalog_Detail.Create(out errorMessage)) return false;
            var createProductTeam = new CreateProductTeam("ProductTeam");
            if (!createProductTeam.Create(out errorMessage)) return false;
            var createProductTeamOutDetail = new CreateProductTeamOutDetail("ProductTeamOutDetail");
            if (!createProductTeamOutDetail.Create(out errorMessage)) return false;
            var createSelectedProductCatalogGoods = new CreateSelectedProductCatalogGoods("SelectedGoods");
            if (!createSelectedProductCatalogGoods.Create(out errorMessage)) return false;
            var createButcherDetailFin = new CreateButcherDetailFinishNum("ButcherFiniNum");
            if (!createButcherDetailFin.Create(out errorMessage)) return false;
            var createGoodsWeightAccFloat = new CreateGoodsWeightFloat_Detail("WeightFloatDetail");
            if (!createGoodsWeightAccFloat.Create(out errorMessage)) return false;
            var createGoodsWeightFloat = new CreateGoodsWeightFloat("GoodsWeightFloat");
            if (!createGoodsWeightFloat.Create(out errorMessage)) return false;
            // Returns true only when all fourteen creators report success.
            return true;
        }
    }
}
