/*
 * Weigh-terminal service client built with a BasicHttpBinding set to security mode None and the
 * address read from Config.WeighAddress at construction.
 */
using Update.WeighTerminalService;
using System.ServiceModel;
using Update.Utils;

namespace Update.WCF_
{
    public class WeighTerminalClient : WeighTerminalServiceClient
    {
        public WeighTerminalClient()
            : base(new BasicHttpBinding(BasicHttpSecurityMode.None), new EndpointAddress(Url))
        {

        }

        private static string Url
        {
            get
            {
                return Config.WeighAddress;
            }
        }
    }
}
