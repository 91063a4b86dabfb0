// Stand-in for the MiniJSON plug-in's JSONObject and JSONArray, over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public class JSONObject
    {
        private JsonElement node;

        public JSONObject(object node)
        {
            this.node = node is string text ? JsonDocument.Parse(text).RootElement : (JsonElement)node;
        }

        public bool ContainsKey(string key)
        {
            return node.ValueKind == JsonValueKind.Object && node.TryGetProperty(key, out _);
        }

        public int GetInt(string key)
        {
            return ContainsKey(key) ? node.GetProperty(key).GetInt32() : 0;
        }

        public string GetString(string key)
        {
            return ContainsKey(key) ? node.GetProperty(key).ToString() : null;
        }

        public JSONObject GetObject(string key)
        {
            return ContainsKey(key) ? new JSONObject(node.GetProperty(key)) : null;
        }

        public JSONArray GetArray(string key)
        {
            return new JSONArray(ContainsKey(key) ? node.GetProperty(key) : default);
        }
    }

    public class JSONArray : IEnumerable<object>
    {
        private JsonElement node;

        public JSONArray(JsonElement node)
        {
            this.node = node;
        }

        public IEnumerator<object> GetEnumerator()
        {
            var items = node.ValueKind == JsonValueKind.Array ? node.EnumerateArray().Cast<object>() : Enumerable.Empty<object>();
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
