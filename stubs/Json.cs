// Replacements of the two JSON libraries the scripts use (Boomlagoon's and Defective's JSONObject), on System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		JsonElement m_root;

		/// <summary>Null when the text is not JSON.</summary>
		public static JSONObject Parse(string jsonString)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(jsonString)) return new JSONObject { m_root = doc.RootElement.Clone() };
			}
			catch (JsonException) { return null; }
		}

		/// <summary>The value under the key as text; a missing key gives an empty string.</summary>
		public string GetString(string key)
		{
			if (m_root.ValueKind != JsonValueKind.Object || !m_root.TryGetProperty(key, out JsonElement v)) return string.Empty;
			return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
		}
	}
}

namespace Defective.JSON
{
	public class JSONObject
	{
		public long i;
		public string str;
		public List<JSONObject> list = new List<JSONObject>();
		readonly List<string> m_keys = new List<string>();

		public static JSONObject Create(string jsonString)
		{
			using (JsonDocument doc = JsonDocument.Parse(jsonString)) return from(doc.RootElement);
		}

		static JSONObject from(JsonElement e)
		{
			JSONObject o = new JSONObject();
			if (e.ValueKind == JsonValueKind.Object)
				foreach (JsonProperty p in e.EnumerateObject())
				{
					o.m_keys.Add(p.Name);
					o.list.Add(from(p.Value));
				}
			else if (e.ValueKind == JsonValueKind.Array)
				foreach (JsonElement item in e.EnumerateArray()) o.list.Add(from(item));
			else if (e.ValueKind == JsonValueKind.Number)
				o.i = e.TryGetInt64(out long l) ? l : (long)e.GetDouble();
			else if (e.ValueKind == JsonValueKind.String)
				o.str = e.GetString();
			return o;
		}

		/// <summary>The value under the name, or null.</summary>
		public JSONObject GetField(string name)
		{
			int k = m_keys.IndexOf(name);
			return k < 0 ? null : list[k];
		}
	}
}
