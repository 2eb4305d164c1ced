/*
 * Reports whether the machine is online and over which kind of link, by calling the WinINet
 * function InternetGetConnectedState through P/Invoke and testing bits of the flags it returns.
 */
using System.Runtime.InteropServices;

namespace Utils.Internet
{
    public class InternetUtil
    {
        //连接方式：MODEM连接 LAN连接
        const int INTERNET_CONNECTION_MODEM = 1;
        const int INTERNET_CONNECTION_LAN = 2;


        //系统提供的连接函数
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

        /// <summary>
        /// 查询是否有网络
        /// </summary>
        public static bool IsConnected()
        {
            // i receives the connection flags; IsConnected ignores them and uses only the call's
            // result.
            int i = 0;
            if (!InternetGetConnectedState(ref i, 0))       //判断是否连接网络，并且取得网络连接方式
                return false;
            return true;
        }
        /// <summary>
        /// 检查是否是MODEM连接
        /// </summary>
        public static bool IsConnectedByModem()
        {
            int i = 0;
            if (!InternetGetConnectedState(ref i, 0))     //判断是否连接网络，并且取得网络连接方式
                return false;
            // The flags form a bit set: a value of 3 has both bits set, so IsConnectedByModem and
            // IsConnectedByLAN would both return true.
            if ((i & INTERNET_CONNECTION_MODEM) != 0)                 //判断网络连接方式是否为MODEM连接
                return true;
            return false;
        }
        /// <summary>
        /// 检查是否是局域网连接
        /// </summary>
        public static bool IsConnectedByLAN()
        {
            int i = 0;
            if (!InternetGetConnectedState(ref i, 0))     //判断是否连接网络，并且取得网络连接方式
                return false;
            if ((i & INTERNET_CONNECTION_LAN) != 0)                   //判断网络连接方式是否为局域网连接
                return true;
            return false;
        }
    }
}
