// Stand-in for the ERP server, which cannot be had: answers the RPC paths that the client's jobs
// call, in the wire form of the Forks.JsonRpc.Client stand-in (POST {"args": [...]}, answer
// {"result": ...} or {"error": "..."}). Answers are computed from the seed file, the arguments and
// the state kept in memory while it runs (sessions, outputs, finished plan lines). Plans and
// batches are dated the day the server starts. A plan line is finished when FinishButcherDetail
// closes it, or when the output numbers summed over its line reach its PlanNumber.
// Start: ErpServer.exe PORT [SEED_FILE]; it listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ErpServer
{
    /// <summary>
    /// Start parses the seed, stamps today's date on every plan and batch, and leaves a background
    /// thread accepting requests, each answered on the thread pool. Answer reads the JSON body and
    /// runs Dispatch under one lock, so sessions, outputs and finished lines change one request at
    /// a time; any exception, including a bad body or an unknown path, goes back as an error
    /// message. Every path but /Login needs a session that Login issued, sent in the X-Rpc-Session
    /// header. Detail rows are answered as copies carrying their parent row's ID, and tuples as
    /// objects keyed Item1, Item2 and so on.
    /// </summary>
    public class ErpServer
    {
        const string RpcRoot = "/MainSystem/B3_SolneRex/Rpcs/";

        readonly HttpListener _listener = new HttpListener();
        readonly JObject _seed;
        readonly HashSet<string> _sessions = new HashSet<string>();
        readonly HashSet<long> _finished = new HashSet<long>();
        readonly Dictionary<long, decimal> _outputNumbers = new Dictionary<long, decimal>();
        readonly List<JObject> _outputs = new List<JObject>();
        readonly object _lock = new object();

        public static void Main(string[] args)
        {
            var seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            Start(int.Parse(args[0]), seed);
            Console.WriteLine("ERP stand-in listening on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ErpServer Start(int port, string seedFile)
        {
            var server = new ErpServer(JObject.Parse(File.ReadAllText(seedFile)));
            server._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server._listener.Start();
            new Thread(server.Listen) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            _listener.Close();
        }

        ErpServer(JObject seed)
        {
            _seed = seed;
            var today = DateTime.Today;
            foreach (var plan in Rows("plans"))
            {
                plan["PlanDate"] = today;
                foreach (var batch in plan["Batches"])
                    batch["BillDate"] = today;
            }
        }

        void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            JObject answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var args = (JArray)JObject.Parse(body)["args"];
                lock (_lock)
                    answer = new JObject { ["result"] = Dispatch(context.Request.Url.AbsolutePath, context.Request.Headers["X-Rpc-Session"], args) };
            }
            catch (Exception e)
            {
                answer = new JObject { ["error"] = e.Message };
            }
            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JToken Dispatch(string path, string session, JArray args)
        {
            if (path == "/Login")
                return Login((string)args[0], (string)args[1]);
            if (session == null || !_sessions.Contains(session))
                throw new ApplicationException("未登录");
            if (!path.StartsWith(RpcRoot))
                throw new ApplicationException("未知的方法：" + path);

            switch (path.Substring(RpcRoot.Length))
            {
                case "RpcFun/GetWpfUserInfoRowVersion":
                    return Array(Rows("users").Select(u => new JObject { ["ID"] = u["ID"], ["RowVersion"] = u["RowVersion"] }));
                case "RpcFun/GetWpfUserInfoByIds":
                    {
                        var ids = Ids(args[0]);
                        var code = (string)args[1];
                        return Array(Rows("users").Where(u => ids.Contains((long)u["ID"]) || (code != null && (string)u["Code"] == code))
                            .Select(u => Pick(u, "ID", "Name", "Code", "Department_ID", "Employee_ID", "RowVersion")));
                    }
                case "B3CowButcherManageRpc/GetProductCatalogRowVersion":
                    return Array(InDomain("catalogs", args[0]).Select(c => Tuple(c["ID"], c["RowVersion"], c["Name"])));
                case "B3CowButcherManageRpc/GetProductCatalogDetailData":
                    return Array(Details("catalogs", args[0], "ProductCatalog_ID"));
                case "B3CowButcherManageRpc/GetProductPlanRowVersion":
                    return Array(InDomain("plans", args[0]).Where(p => (long)p["AccountingUnit_ID"] == (long)args[1])
                        .Select(p => Tuple(p["ID"], p["RowVersion"], p["PlanDate"])));
                case "B3CowButcherManageRpc/GetProducePlanButcherDetailData":
                    return Array(Details("plans", args[0], "ProductPlan_ID"));
                case "FourSplitBodyWeightClient/GetProductBatchData":
                    {
                        var ids = Ids(args[0]);
                        return Array(Rows("plans").Where(p => ids.Contains((long)p["ID"]))
                            .SelectMany(p => p["Batches"].Select(b => Tuple(b["Batch"], b["Batch_ID"], b["RowVersion"], b["BillDate"], p["ID"]))));
                    }
                case "B3CowButcherManageRpc/GetProductTeamRowVersion":
                    return Array(InDomain("teams", args[0]).Select(t => Tuple(t["ID"], t["RowVersion"], t["Name"], t["ProduceType"], t["Employee_ID"])));
                case "B3CowButcherManageRpc/GetProductTeamOutDetailData":
                    return Array(Details("teams", args[0], "ProductTeam_ID").Select(d => Tuple(d["ProductTeam_ID"], d["Goods_ID"], d["DetailID"])));
                case "B3CowButcherManageRpc/GetGoodsWeightFloatRowVersion":
                    return Array(InDomain("weightFloats", args[0]).Select(f => Tuple(f["ID"], f["RowVersion"])));
                case "B3CowButcherManageRpc/GetGoodsWeightFloatInDetailData":
                    // the second argument (0) names the kind of detail; the seed holds only that kind
                    return Array(Details("weightFloats", args[0], "GoodsWeightFloat_ID")
                        .Select(d => Tuple(d["GoodsWeightFloat_ID"], d["Goods_ID"], d["DetailID"], d["StandardWeight"], d["UpWeight"])));
                case "B3CowButcherManageRpc/CreateOutput":
                    return CreateOutput((JObject)args[0], args[1]);
                case "B3CowButcherManageRpc/FinishButcherDetail":
                    {
                        long detailId = (long)args[0];
                        bool known = Details("plans", null, "ProductPlan_ID").Any(d => (long)d["DetailID"] == detailId);
                        return known && _finished.Add(detailId) ? 1 : 0;
                    }
                default:
                    throw new ApplicationException("未知的方法：" + path);
            }
        }

        JToken Login(string name, string password)
        {
            var user = Rows("users").FirstOrDefault(u => (string)u["Code"] == name);
            if (user == null || (string)user["Password"] != password)
                throw new ApplicationException("用户名或密码错误");
            var session = Guid.NewGuid().ToString("N");
            _sessions.Add(session);
            return session;
        }

        /// <summary>
        /// Keeps the output, adds its numbers to each plan line, and answers the new output's ID
        /// followed by the plan lines that this output finished.
        /// </summary>
        JToken CreateOutput(JObject output, JToken teamId)
        {
            output["ID"] = _outputs.Count + 1;
            output["ProductTeam_ID"] = teamId;
            _outputs.Add(output);
            var result = new JArray(output["ID"]);
            var planNumbers = Details("plans", null, "ProductPlan_ID").ToDictionary(d => (long)d["DetailID"], d => (decimal?)d["PlanNumber"]);
            foreach (var detail in output["Details"] ?? new JArray())
            {
                var lineId = (long?)detail["ButcDetailID"];
                if (lineId == null || !planNumbers.ContainsKey(lineId.Value))
                    continue;
                decimal sum;
                _outputNumbers.TryGetValue(lineId.Value, out sum);
                _outputNumbers[lineId.Value] = sum += (decimal?)detail["Number"] ?? 0;
                if (sum >= (planNumbers[lineId.Value] ?? 0) && _finished.Add(lineId.Value))
                    result.Add(lineId.Value);
            }
            return result;
        }

        IEnumerable<JObject> Rows(string name)
        {
            return ((JArray)_seed[name]).Cast<JObject>();
        }

        IEnumerable<JObject> InDomain(string name, JToken domainId)
        {
            return Rows(name).Where(r => (long)r["Domain_ID"] == (long)domainId);
        }

        /// <summary>
        /// The details of the rows whose IDs are asked for (all rows when ids is null), each with its
        /// row's ID under parentKey.
        /// </summary>
        IEnumerable<JObject> Details(string name, JToken ids, string parentKey)
        {
            var wanted = ids == null ? null : Ids(ids);
            foreach (var row in Rows(name).Where(r => wanted == null || wanted.Contains((long)r["ID"])))
                foreach (JObject detail in row["Details"])
                {
                    var copy = (JObject)detail.DeepClone();
                    copy[parentKey] = row["ID"];
                    yield return copy;
                }
        }

        static HashSet<long> Ids(JToken ids)
        {
            return ids == null || ids.Type == JTokenType.Null ? new HashSet<long>() : new HashSet<long>(ids.Where(i => i.Type != JTokenType.Null).Select(i => (long)i));
        }

        static JObject Pick(JObject row, params string[] names)
        {
            var result = new JObject();
            foreach (var name in names)
                result[name] = row[name];
            return result;
        }

        static JObject Tuple(params JToken[] items)
        {
            var result = new JObject();
            for (int i = 0; i < items.Length; i++)
                result["Item" + (i + 1)] = items[i];
            return result;
        }

        static JArray Array(IEnumerable<JObject> rows)
        {
            return new JArray(rows);
        }
    }
}
