// Replacement of the SmartFoxServer 2X client API (Sfs2X.Entities.Data), written for this project
// from the calls in src/: an object of named values that keep their type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		string GetUtfString(string key);
		int GetInt(string key);
		float GetFloat(string key);
		bool GetBool(string key);
		void PutUtfString(string key, string value);
		void PutInt(string key, int value);
		void PutFloat(string key, float value);
		void PutBool(string key, bool value);
	}

	/// <summary>
	/// A missing key reads as the type's default (null, 0, false); a key holding another type
	/// throws InvalidCastException. On the wire each value is a pair [tag, value] with the tag
	/// "s" (utf string), "i" (int), "f" (float) or "b" (bool).
	/// </summary>
	public class SFSObject : ISFSObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public string GetUtfString(string key) { return Get<string>(key); }
		public int GetInt(string key) { return Get<int>(key); }
		public float GetFloat(string key) { return Get<float>(key); }
		public bool GetBool(string key) { return Get<bool>(key); }

		public void PutUtfString(string key, string value) { values[key] = value; }
		public void PutInt(string key, int value) { values[key] = value; }
		public void PutFloat(string key, float value) { values[key] = value; }
		public void PutBool(string key, bool value) { values[key] = value; }

		T Get<T>(string key)
		{
			object v;
			if (!values.TryGetValue(key, out v) || v == null) return default(T);
			if (v is T) return (T)v;
			throw new InvalidCastException("SFSObject key '" + key + "' holds a " + v.GetType().Name + ", not a " + typeof(T).Name);
		}

		public override string ToString() { return ToJson().ToJsonString(); }

		internal JsonObject ToJson() { return Wire.ToJson(values); }

		internal static SFSObject FromJson(JsonNode node)
		{
			SFSObject obj = new SFSObject();
			Wire.FromJson(node, obj.values);
			return obj;
		}
	}
}
