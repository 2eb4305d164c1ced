using Update.WeighTerminalService;
using System.ServiceModel;
using Update.Utils;

namespace Update.WCF_
{
    public class WeighTerminalClient : WeighTerminalServiceClient
    {
        private static string Url
        {
            get
            {
                return Config.WeighAddress;
            }
        }
    }
}
