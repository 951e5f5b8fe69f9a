// Stand-in for Unity's engine services (Mathf, Debug, Time, Screen, Application, Input, GUI,
// PlayerPrefs and the attributes and enums the game names). Time, input, GUI clicks, the screen and
// the platform are set by the host, frame by frame, where the engine would set them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Abs(int value) { return Math.Abs(value); }
		public static int Clamp(int value, int min, int max) { return Math.Min(Math.Max(value, min), max); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Set by the host as frames pass.
	/// </summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android,
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		/// <summary>
		/// The scene last asked for; the host reads it and loads nothing.
		/// </summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public enum KeyCode
	{
		Backspace,
		Return,
		Escape,
		Alpha1,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// Keys are named as the game names them: "s", "g", "a", or a KeyCode.
	/// </summary>
	public static class Input
	{
		static HashSet<string> down = new HashSet<string>();
		static HashSet<string> up = new HashSet<string>();

		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }

		/// <summary>
		/// Host call: starts a frame in which the given keys went down and the given keys came up.
		/// </summary>
		public static void SetFrame(string[] keysDown, string[] keysUp)
		{
			down = new HashSet<string>(keysDown);
			up = new HashSet<string>(keysUp);
		}
	}

	public static class GUI
	{
		static string clicked;
		static string typed;

		/// <summary>
		/// Host call: the button with this text is clicked during the next OnGUI call.
		/// </summary>
		public static void Click(string text) { clicked = text; }

		/// <summary>
		/// Host call: this text is typed into the next text field drawn.
		/// </summary>
		public static void Type(string text) { typed = text; }

		public static bool Button(Rect position, string text)
		{
			if (text != clicked) return false;
			clicked = null;
			return true;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null) { text = typed; typed = null; }
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> store = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return store.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { store[key] = value; }

		/// <summary>
		/// The store lives in memory, so there is nothing to write out.
		/// </summary>
		public static void Save()
		{
		}

		/// <summary>
		/// Host call: clears the store.
		/// </summary>
		public static void DeleteAll() { store.Clear(); }
	}
}
