// Stand-ins for the JSON libraries Boomlagoon.JSON (JSONObject) and Procurios' JSON2, both on
// System.Text.Json.
using System.Collections;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JsonElement root;

		JSONObject(JsonElement root) { this.root = root; }

		/// <summary>null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string text)
		{
			try {
				JsonElement e = JsonDocument.Parse(text).RootElement;
				return e.ValueKind == JsonValueKind.Object ? new JSONObject(e) : null;
			} catch (JsonException) {
				return null;
			}
		}

		public string GetString(string key)
		{
			if (!root.TryGetProperty(key, out JsonElement v)) return string.Empty;
			return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
		}
	}
}

namespace Procurios.Public
{
	public class JSON2
	{
		/// <summary>Objects as Hashtable, arrays as ArrayList, numbers as double; reads the first
		/// value and ignores any text after it; null when the text is not JSON.</summary>
		public static object JsonDecode(string json)
		{
			try {
				var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json));
				return reader.Read() ? Value(ref reader) : null;
			} catch (JsonException) {
				return null;
			}
		}

		static object Value(ref Utf8JsonReader reader)
		{
			switch (reader.TokenType) {
			case JsonTokenType.StartObject:
				var table = new Hashtable();
				while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName) {
					string key = reader.GetString();
					reader.Read();
					table[key] = Value(ref reader);
				}
				return table;
			case JsonTokenType.StartArray:
				var list = new ArrayList();
				while (reader.Read() && reader.TokenType != JsonTokenType.EndArray) list.Add(Value(ref reader));
				return list;
			case JsonTokenType.String: return reader.GetString();
			case JsonTokenType.Number: return reader.GetDouble();
			case JsonTokenType.True: return true;
			case JsonTokenType.False: return false;
			default: return null;
			}
		}
	}
}
