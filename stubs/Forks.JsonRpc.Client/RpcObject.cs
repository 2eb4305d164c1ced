// Stand-in for the ERP's JSON-RPC client library (Forks.JsonRpc.Client.Data), which cannot be had:
// a business object of the ERP as a named set of values; on the wire a JSON object whose "$type"
// is the type name.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Forks.JsonRpc.Client.Data
{
    [JsonConverter(typeof(RpcObjectConverter))]
    public class RpcObject
    {
        internal readonly JObject Values;

        public RpcObject(string typeName)
        {
            Values = new JObject { ["$type"] = typeName };
        }

        internal RpcObject(JObject values)
        {
            Values = values;
        }

        public string TypeName => Values.Value<string>("$type");

        /// <summary>The value named name, or default(T) when it is absent or null.</summary>
        public T Get<T>(string name)
        {
            var token = Values[name];
            return token == null || token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }

        public void Set<T>(string name, T value)
        {
            Values[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }
    }

    class RpcObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(RpcObject);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return reader.TokenType == JsonToken.Null ? null : new RpcObject(JObject.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ((RpcObject)value).Values.WriteTo(writer);
        }
    }
}
