// Stand-in for the ERP's JSON-RPC client library (Forks.JsonRpc.Client.Data), which cannot be had:
// an enumeration value of the ERP, on the wire {"Name": ..., "Value": ...}.
namespace Forks.JsonRpc.Client.Data
{
    public class NamedValue
    {
        public string Name { get; set; }

        public int Value { get; set; }

        public override string ToString() => Name;
    }
}
