// Stand-in for the BWP.WebSocket library, which cannot be had: a Comet (long-poll) server on the
// given port. Each HTTP request waits until the next message is sent and gets it as its body.
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace BWP.WebSocket
{
    public static class CometServer
    {
        static readonly List<HttpListenerContext> Waiting = new List<HttpListenerContext>();
        static HttpListener _listener;

        /// <summary>
        /// Starts listening; throws when the port cannot be had.
        /// </summary>
        public static void Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            _listener = listener;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Answers every waiting request with message.
        /// </summary>
        public static void Send(string message)
        {
            HttpListenerContext[] waiting;
            lock (Waiting)
            {
                waiting = Waiting.ToArray();
                Waiting.Clear();
            }
            var body = Encoding.UTF8.GetBytes(message);
            foreach (var context in waiting)
            {
                try
                {
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.AddHeader("Access-Control-Allow-Origin", "*");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (HttpListenerException)
                {
                    // the client went away while waiting
                }
            }
        }

        static void Accept()
        {
            while (_listener.IsListening)
            {
                var context = _listener.GetContext();
                lock (Waiting)
                    Waiting.Add(context);
            }
        }
    }
}
