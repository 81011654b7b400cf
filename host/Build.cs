// Small helpers the host's scene builders use to lay out objects and wire their fields, as a Unity
// scene file would.
using System;
using System.Reflection;
using UnityEngine;

static class Build
{
	/// <summary>A new object, optionally under a parent, with a tag.</summary>
	public static GameObject Go(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>Sets a field of any visibility, as the Inspector does for serialized fields.</summary>
	public static void Set(object target, string field, object value)
	{
		Type t = target.GetType();
		while (t != null)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(f.IsStatic ? null : target, value); return; }
			t = t.BaseType;
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
