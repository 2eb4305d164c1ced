/*
 * Pulls reference data from the weighing server through WeighTerminalClient and asks it whether a
 * terminal user name is valid. Both list methods follow the same paged sequence with the shared
 * Config.Ticket: start the query, read the page count, fetch pages 0 to count-1, then finish.
 * Records whose ID was already seen are dropped, so each list keeps first occurrences in page
 * order. LoginUtil.CheckLogin is called before any remote call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Update.WeighTerminalService;
using Update.WCF_;

namespace Update.Utils
{
    /// <summary>
    /// 这个工具类，用来 通过WCF远程调用  向远程数据库查询数据
    /// </summary>
    public class RemoteQueryUtil
    {
        /// <summary>
        /// 查询服务器上的所有车辆
        /// </summary>
        /// <returns></returns>
        public static IList<ClientCar> GetAllRemoteCars()
        {
            LoginUtil.CheckLogin();
            List<ClientCar> carList = new List<ClientCar>();
            // IDs kept so far; a car is added only if its Car_ID is not yet here, e.g. pages [1,2]
            // and [2,3] yield cars 1, 2, 3.
            List<long> existIDList = new List<long>();

            WeighTerminalClient client = new WeighTerminalClient();
            
            // The query is opened before the page count and pages are requested with the same
            // ticket.
            client.StartQueryCar(Config.Ticket);
            
            int pageCount = client.GetCarPageCount(Config.Ticket);
            // A page count of 0 skips the loop, so an empty list is returned after FinishCar is
            // still called.
            for (int i = 0; i < pageCount; i++)
            {
                ClientCar[] carArray = client.GetCarList(Config.Ticket, i);
                foreach (ClientCar car in carArray)
                {
                    if (existIDList.Contains(car.Car_ID))   //如果已经找到过了，直接跳过
                    {
                        continue;
                    }
                    carList.Add(car);
                    existIDList.Add(car.Car_ID);
                }
            }
            
            // Closes the query opened by StartQueryCar once every page is read.
            client.FinishCar(Config.Ticket);
            
            return carList;
        }
        /// <summary>
        /// 查询服务器上的所有开户单位
        /// </summary>
        /// <returns></returns>
        public static IList<ClientAccountingUnit> GetAllRemoteAccountingUnits()
        {
            LoginUtil.CheckLogin();
            List<ClientAccountingUnit> accountingUnitList = new List<ClientAccountingUnit>();
            // Same de-duplication as for cars, keyed on AccountingUnit_ID.
            List<long> existIDList = new List<long>();

            WeighTerminalClient client = new WeighTerminalClient();

            client.StartQueryAccountingUnit(Config.Ticket);
            
            int pageCount = client.GetAccountingUnitPageCount(Config.Ticket);
            for (int i = 0; i < pageCount; i++)
            {
                ClientAccountingUnit[] accountingUnitArray = client.GetAccountingUnitList(Config.Ticket, i);
                foreach (ClientAccountingUnit unit in accountingUnitArray)
                {
                    if (existIDList.Contains(unit.AccountingUnit_ID))   //如果已经找到过了，直接跳过
                    {
                        continue;
                    }
                    accountingUnitList.Add(unit);
                    existIDList.Add(unit.AccountingUnit_ID);
                }
            }

            client.FinishAccountingUnit(Config.Ticket);

            return accountingUnitList;
        }
        /// <summary>
        /// 检查用户名称是否合法
        /// 合法即意味着，此用户名能够正常绑定数据库中的一个合法地磅员
        /// </summary>
        /// <param name="terminalUserName"></param>
        /// <returns></returns>
        public static bool CheckUser(string terminalUserName)
        {
            LoginUtil.CheckLogin();
            WeighTerminalClient client = new WeighTerminalClient();
            // The answer comes only from the server for this name under the current ticket.
            return client.CheckTerminalUser(Config.Ticket, terminalUserName);
        }
    }
}
