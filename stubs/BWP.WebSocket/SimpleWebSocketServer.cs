// Stand-in for the BWP.WebSocket library, which cannot be had: a WebSocket server on the given
// port (any path) that sends each message to every connected client. The protocol work is handed
// on to websocket-sharp.
using System.Net;
using WebSocketSharp.Server;

namespace BWP.WebSocket
{
    public static class SimpleWebSocketServer
    {
        static WebSocketServer _server;

        /// <summary>
        /// Starts listening; throws when the port cannot be had.
        /// </summary>
        public static void Start(int port)
        {
            var server = new WebSocketServer(IPAddress.Any, port);
            server.AddWebSocketService<Client>("/");
            server.Start();
            if (!server.IsListening)
                throw new System.InvalidOperationException("WebSocket server did not start on port " + port);
            _server = server;
        }

        /// <summary>
        /// Sends message to every connected client.
        /// </summary>
        public static void Send(string message)
        {
            _server.WebSocketServices["/"].Sessions.Broadcast(message);
        }

        class Client : WebSocketBehavior
        {
        }
    }
}
