// Stand-in for the Google plug-in's JSON base class and its game type: reads typed values out of
// the dictionary a JSON parser gives.
using System;
using System.Collections;

public abstract class JSONObject
{
	public abstract void FromJSON(IDictionary jSonDict);

	/// <summary>
	/// The value at key as T, else the default; with defaultIfNull a null value gives the default too.
	/// </summary>
	public static T GetValueFromDict<T>(IDictionary dict, string key, T defaultValue, bool defaultIfNull)
	{
		if (!dict.Contains(key)) return defaultValue;
		object value = dict[key];
		if (value == null) return defaultIfNull ? defaultValue : default(T);
		return (value is T) ? (T)value : defaultValue;
	}

	/// <summary>
	/// The number at key as a long, whatever numeric type the dictionary holds, else the default.
	/// </summary>
	public static long GetLongValueFromDict(IDictionary dict, string key, long defaultValue)
	{
		object value = dict.Contains(key) ? dict[key] : null;
		if (value is string || !(value is IConvertible)) return defaultValue;
		return Convert.ToInt64(value);
	}
}

public class GoogleGame
{
}
