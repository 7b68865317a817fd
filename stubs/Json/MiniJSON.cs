// Stand-in for the MiniJSON parser, in the two forms the game calls (MiniJSON.jsonDecode and
// MiniJSON.Json.Deserialize): System.Text.Json parses; objects come back as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, others as double.
// Text that is not JSON gives null.
using System.Collections.Generic;
using System.Text.Json;

public class MiniJSON
{
    public static object jsonDecode(string json) { return Json.Deserialize(json); }

    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
