/*
 * Offers two login paths: the JSON-RPC facade, pointed at the "UrlPath" app setting by InitRpc,
 * and a LoginClient whose ticket is kept in Config.Ticket. CheckLogin renews that ticket when it
 * is missing or is no longer accepted.
 */
using Forks.JsonRpc.Client;
using System;
using Update.WCF_;
using System.Configuration;
using Update.LoginService;

namespace Update.Utils
{
    public class LoginUtil
    {
        private static bool IsInitRpc = false;
        private static string urlPath;

        public static void InitRpc()
        {
            // The local urlPath hides the static field, so the field is reached as
            // LoginUtil.urlPath. The first call initializes the facade, and later calls
            // re-initialize it only when the setting has changed.
            string urlPath = ConfigurationManager.AppSettings["UrlPath"];
            if (!IsInitRpc)
            {
                RpcFacade.Init(urlPath, "CutupClient");
                IsInitRpc = true;
                LoginUtil.urlPath = urlPath;
            }
            else
            {
                if (LoginUtil.urlPath != urlPath)
                {
                    RpcFacade.ReInit(urlPath);
                }
            }
            LoginUtil.urlPath = urlPath;
        }

        // throw error 登陆失败
        // throw LoginError
        public static void CheckLogin()
        {
            CheckLogin(WeighBusiness.BL.UserBL.CurrentUser.ERP_User_Name, () => global::Utils.Security.SecurityUtil.ChangeBack(WeighBusiness.BL.UserBL.CurrentUser.ERP_User_Password, ""));
        }

        public static void CheckLogin(string name, Func<string> GetPassword)
        {
            // GetPassword is called only when the ticket is empty or KeepLogin rejects it, so a
            // valid ticket needs no password. On success, the response Message becomes the new
            // ticket.
            if (string.IsNullOrEmpty(Config.Ticket) || !new LoginClient().KeepLogin(Config.Ticket))
            {
                WcfLoginResponseMessage check = LoginSystem(name, GetPassword);
                if (!check.Success)
                    throw new LoginError("登陆系统失败！");
                Config.Ticket = check.Message;
                new LoginClient().KeepLogin(Config.Ticket);
            }
        }

        public static bool Login(string name, string password, out string error)
        {
            error = string.Empty;
            try
            {
                RpcFacade.Login(name, password);
            }
            catch (Exception e)
            {
                // Any exception from the facade becomes a false result, with its message placed in
                // error.
                error = e.Message;
                return false;
            }
            return true;
        }

        public static bool CheckSystemPassword(string name, string secretPassword)
        {
            // Checks the credentials without touching Config.Ticket, passing the stored password
            // through the same ChangeBack call that CheckLogin uses.
            string password = global::Utils.Security.SecurityUtil.ChangeBack(secretPassword, "");
            WcfLoginResponseMessage check = new LoginClient().Login(name, password);
            return check.Success;
        }

        private static WcfLoginResponseMessage LoginSystem(string name, Func<string> GetPassword)
        {
            string password = GetPassword();
            return new LoginClient().Login(name, password);
        }
    }
}
