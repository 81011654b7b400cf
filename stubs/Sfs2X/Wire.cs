// Part of the replacement of the SmartFoxServer 2X client API, written for this project: how an
// SFSObject's typed values travel in the JSON lines. The server stand-in compiles this file too,
// so both ends read and write the same form: each value is a pair [type, value].
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Sfs2X
{
	static class Wire
	{
		public static JsonObject ToJson(Dictionary<string, object> values)
		{
			JsonObject o = new JsonObject();
			foreach (KeyValuePair<string, object> kv in values)
			{
				object v = kv.Value;
				if (v is int) o[kv.Key] = new JsonArray("i", (int)v);
				else if (v is bool) o[kv.Key] = new JsonArray("b", (bool)v);
				else if (v is float)
				{
					float f = (float)v;
					// JSON has no NaN or Infinity, so those travel as text.
					o[kv.Key] = float.IsFinite(f) ? new JsonArray("f", f) : new JsonArray("f", f.ToString(CultureInfo.InvariantCulture));
				}
				else o[kv.Key] = new JsonArray("s", (string)v);
			}
			return o;
		}

		public static void FromJson(JsonNode node, Dictionary<string, object> values)
		{
			if (node == null) return;
			foreach (KeyValuePair<string, JsonNode> kv in node.AsObject())
			{
				JsonArray pair = kv.Value.AsArray();
				JsonNode v = pair[1];
				switch ((string)pair[0])
				{
					case "i": values[kv.Key] = v.GetValue<int>(); break;
					case "b": values[kv.Key] = v.GetValue<bool>(); break;
					case "f":
						values[kv.Key] = v.GetValueKind() == JsonValueKind.String
							? float.Parse(v.GetValue<string>(), CultureInfo.InvariantCulture) : v.GetValue<float>();
						break;
					default: values[kv.Key] = v == null ? null : v.GetValue<string>(); break;
				}
			}
		}
	}
}
