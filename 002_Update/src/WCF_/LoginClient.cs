/*
 * Login-service client that always connects to Config.LoginAddress over a BasicHttpBinding with
 * security mode None.
 */
using Update.LoginService;
using System.ServiceModel;
using Update.Utils;

namespace Update.WCF_
{
    public class LoginClient : LoginServiceClient
    {
        public LoginClient()
            : base(new BasicHttpBinding(BasicHttpSecurityMode.None), new EndpointAddress(Url))
        {

        }

        private static string Url
        {
            get
            {
                return Config.LoginAddress;
            }
        }
    }
}
