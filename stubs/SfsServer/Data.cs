// Stand-in for SmartFoxServer 2X, written for this project: the server's side of the typed objects
// (SFSObject) that requests and responses carry. On the wire each value is a pair [tag, value]
// with the tag "s" (utf string), "i" (int), "f" (float) or "b" (bool), as in stubs/Sfs2X.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SfsServer
{
	internal sealed class Data
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>Sets a value: a string, int, float or bool, whose type travels with it.</summary>
		public Data Put(string key, object value)
		{
			values[key] = value;
			return this;
		}

		public bool Has(string key) { return values.ContainsKey(key); }

		public object Raw(string key)
		{
			object v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		// Readers are lenient about the type sent; the replies' types are fixed by the callers.
		public string Str(string key)
		{
			object v = Raw(key);
			return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public int Int(string key)
		{
			object v = Raw(key);
			if (v is int) return (int)v;
			if (v is float) return (int)(float)v;
			if (v is bool) return (bool)v ? 1 : 0;
			int i;
			return v is string && int.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		public float Float(string key)
		{
			object v = Raw(key);
			if (v is float) return (float)v;
			if (v is int) return (int)v;
			float f;
			return v is string && float.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}

		public bool Bool(string key)
		{
			object v = Raw(key);
			return v is bool ? (bool)v : Int(key) != 0;
		}

		/// <summary>A copy without the given keys.</summary>
		public Data CopyWithout(params string[] keys)
		{
			Data d = new Data();
			foreach (KeyValuePair<string, object> kv in values)
				if (Array.IndexOf(keys, kv.Key) < 0) d.values[kv.Key] = kv.Value;
			return d;
		}

		public JsonObject ToJson() { return Sfs2X.Wire.ToJson(values); }

		public static Data FromJson(JsonNode node)
		{
			Data d = new Data();
			Sfs2X.Wire.FromJson(node, d.values);
			return d;
		}

		/// <summary>For the log: key=value pairs, strings quoted.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			foreach (KeyValuePair<string, object> kv in values)
			{
				if (sb.Length > 1) sb.Append(", ");
				sb.Append(kv.Key).Append('=');
				sb.Append(kv.Value is string ? "\"" + kv.Value + "\"" : Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			return sb.Append('}').ToString();
		}
	}
}
