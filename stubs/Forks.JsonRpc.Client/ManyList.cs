// Stand-in for the ERP's JSON-RPC client library (Forks.JsonRpc.Client), which cannot be had:
// the detail list of an RpcObject; on the wire a JSON array of its objects.
using System.Collections.Generic;
using Forks.JsonRpc.Client.Data;

namespace Forks.JsonRpc.Client
{
    public class ManyList : List<RpcObject>
    {
        public ManyList(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; }
    }
}
