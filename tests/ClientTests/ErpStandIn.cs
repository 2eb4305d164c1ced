using System;
using System.Configuration;
using System.IO;

namespace ClientTests
{
    /// <summary>
    /// The ERP stand-in, listening where the test App.config's UrlPath points, for one test.
    /// </summary>
    sealed class ErpStandIn : IDisposable
    {
        readonly ErpServer.ErpServer _server;

        public ErpStandIn(string seedFile = null)
        {
            var port = new Uri(ConfigurationManager.AppSettings["UrlPath"]).Port;
            _server = ErpServer.ErpServer.Start(port, seedFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
        }

        public void Dispose()
        {
            _server.Stop();
        }
    }
}
