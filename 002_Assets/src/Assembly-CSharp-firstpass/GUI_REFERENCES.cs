/*
 * Holds lists of key/value pairs for components, colors, strings, floats and ints, all filled in
 * the inspector, and looks entries up by key. Each getter uses List.Find, so when keys repeat, the
 * first matching pair wins. When no key matches, each getter returns a fallback instead: null for
 * components and strings, white for colors, and zero for floats and ints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUI_REFERENCES : MonoBehaviour
{
	public List<ComponentPair> components;

	public List<ColorPair> colors;

	public List<StringPair> strings;

	public List<FloatPair> floats;

	public List<IntPair> ints;

	public GUI_REFERENCES()
	{
	}

	/// <summary>
	/// The explicit cast to T throws InvalidCastException when the stored component is not a T. A
	/// missing key returns null without any cast.
	/// </summary>
	public T GetComponentByKey<T>(string key) where T : Component
	{
		ComponentPair componentPair = components.Find((ComponentPair it) => it.key == key);
		if (componentPair != null)
		{
			return (T)componentPair.value;
		}
		return null;
	}

	public Component GetComponentByKey(string key)
	{
		ComponentPair componentPair = components.Find((ComponentPair it) => it.key == key);
		if (componentPair != null)
		{
			return componentPair.value;
		}
		return null;
	}

	/// <summary>
	/// A missing key yields Color.white, so callers cannot tell a missing key from a stored white
	/// entry.
	/// </summary>
	public Color GetColorByKey(string key)
	{
		ColorPair colorPair = colors.Find((ColorPair it) => it.key == key);
		if (colorPair != null)
		{
			return colorPair.value;
		}
		return Color.white;
	}

	public string GetStringByKey(string key)
	{
		StringPair stringPair = strings.Find((StringPair it) => it.key == key);
		if (stringPair != null)
		{
			return stringPair.value;
		}
		return null;
	}

	/// <summary>
	/// Zero doubles as the not-found result, so a stored 0 and a missing key look the same to
	/// callers.
	/// </summary>
	public float GetFloatByKey(string key)
	{
		FloatPair floatPair = floats.Find((FloatPair it) => it.key == key);
		if (floatPair != null)
		{
			return floatPair.value;
		}
		return 0f;
	}

	public int GetIntByKey(string key)
	{
		IntPair intPair = ints.Find((IntPair it) => it.key == key);
		if (intPair != null)
		{
			return intPair.value;
		}
		return 0;
	}

	/// <summary>
	/// Names the same five value kinds that the pair classes below store.
	/// </summary>
	public enum ReferenceType
	{
		Component,
		Color,
		String,
		Float,
		Int
	}

	/// <summary>
	/// The pair classes are Serializable so Unity can show and save the lists in the inspector.
	/// </summary>
	[Serializable]
	public class ComponentPair
	{
		public string key;

		public Component value;
	}

	[Serializable]
	public class ColorPair
	{
		public string key;

		public Color value;
	}

	[Serializable]
	public class StringPair
	{
		public string key;

		public string value;
	}

	[Serializable]
	public class FloatPair
	{
		public string key;

		public float value;
	}

	[Serializable]
	public class IntPair
	{
		public string key;

		public int value;
	}
}
