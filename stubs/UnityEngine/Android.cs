// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass). There is no Java VM and
// no ad network here: fields hold what the host put there, and each call is recorded in order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();
		Dictionary<string, object> fields = new Dictionary<string, object>();
		protected string className;

		/// <summary>
		/// The calls made on this object, in order, with their arguments.
		/// </summary>
		public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Get<T>(string fieldName)
		{
			object value;
			return fields.TryGetValue(fieldName, out value) ? (T)value : default(T);
		}

		/// <summary>
		/// Host call: puts a value in a field.
		/// </summary>
		public void Set<T>(string fieldName, T value) { fields[fieldName] = value; }

		public T GetStatic<T>(string fieldName)
		{
			object value = null;
			if (statics.ContainsKey(className)) statics[className].TryGetValue(fieldName, out value);
			return value == null ? default(T) : (T)value;
		}

		/// <summary>
		/// Host call: puts a value in a static field of this object's class.
		/// </summary>
		public void SetStatic<T>(string fieldName, T value)
		{
			if (!statics.ContainsKey(className)) statics[className] = new Dictionary<string, object>();
			statics[className][fieldName] = value;
		}

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
