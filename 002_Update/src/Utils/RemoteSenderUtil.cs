/*
 * Sends weighing-record changes to the server: insert a record, look up the server's ID for a
 * terminal record, and delete a server record. Each method calls LoginUtil.CheckLogin, then opens
 * a WeighTerminalClient in a using block so it is disposed after its single call, passing
 * Config.Ticket.
 */
using System;
using Update.WeighTerminalService;
using Update.WCF_;

namespace Update.Utils
{
    /// <summary>
    /// 这个工具类，用来 通过WCF客户端同步数据至远程数据库
    /// </summary>
    public class RemoteSenderUtil
    {
        /// <summary>
        /// 插入一个地磅称重记录
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        public static long InsertWeigh(ClientWeigh client)
        {
            LoginUtil.CheckLogin();
            using (WeighTerminalClient weighClient = new WeighTerminalClient())
                return weighClient.InsertWeigh(Config.Ticket, client);
        }
        /// <summary>
        /// 获取系统记录ID
        /// 返回系统记录ID，如果=-1，则没找到记录；
        /// 如果>0，则返回后台系统Bill_Weigh表中的ID
        /// </summary>
        /// <param name="terminalWeighID"></param>
        /// <param name="createDate"></param>
        /// <returns></returns>
        public static long GetSystemWeighID(long terminalWeighID, DateTime createDate)
        {
            LoginUtil.CheckLogin();
            // Besides the local record ID, the lookup sends Config.TerminalID and the creation
            // date; the server's value is returned as is.
            using (WeighTerminalClient weighClient = new WeighTerminalClient())
                return weighClient.GetSystemWeighID(Config.Ticket, Config.TerminalID, terminalWeighID, createDate);
        }
        /// <summary>
        /// 通过远程终端记录ID，删除远程后台的记录
        /// 也就是，在将本地终端记录删除之前，必须将相应的远程终端数据删除
        /// 防止产生垃圾数据
        /// </summary>
        /// <param name="remoteWeighID"></param>
        /// <returns></returns>
        public static int DeleteWeigh(long remoteWeighID)
        {
            LoginUtil.CheckLogin();
            // The server's int result is returned unchanged; nothing here checks it.
            using (WeighTerminalClient weighClient = new WeighTerminalClient())
                return weighClient.DeleteWeigh(Config.Ticket, remoteWeighID);
        }
    }
}
