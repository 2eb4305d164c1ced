// Stand-in for the ERP's JSON-RPC client library (Forks.JsonRpc.Client), which cannot be had.
// Each call is an HTTP POST of {"args": [...]} to the configured URL followed by the method's path;
// the answer is {"result": ...} or {"error": "message"}. Login opens a session whose token goes with
// every later call in the X-Rpc-Session header.
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Forks.JsonRpc.Client
{
    public static class RpcFacade
    {
        public const string LoginMethod = "/Login";
        public const string SessionHeader = "X-Rpc-Session";

        static readonly HttpClient Http = new HttpClient();
        static string _url;
        static string _clientName;
        static string _session;

        public static void Init(string url, string clientName)
        {
            _url = url;
            _clientName = clientName;
            _session = null;
        }

        public static void ReInit(string url)
        {
            Init(url, _clientName);
        }

        /// <summary>
        /// Opens a session; throws with the server's message when it refuses.
        /// </summary>
        public static void Login(string name, string password)
        {
            _session = Send(LoginMethod, new object[] { name, password, _clientName }).Value<string>();
        }

        /// <summary>
        /// Calls method with args and converts the result to T.
        /// </summary>
        public static T Call<T>(string method, params object[] args)
        {
            var result = Send(method, args ?? new object[] { null });
            return result == null || result.Type == JTokenType.Null ? default(T) : result.ToObject<T>();
        }

        static JToken Send(string method, object[] args)
        {
            if (string.IsNullOrEmpty(_url))
                throw new InvalidOperationException("RpcFacade is not initialised");
            var request = new HttpRequestMessage(HttpMethod.Post, _url.TrimEnd('/') + method)
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { args }), Encoding.UTF8, "application/json")
            };
            if (_session != null)
                request.Headers.Add(SessionHeader, _session);
            using (var response = Http.SendAsync(request).Result)
            {
                var answer = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                var error = answer.Value<string>("error");
                if (error != null)
                    throw new ApplicationException(error);
                return answer["result"];
            }
        }
    }
}
