// Stand-in for Unity's engine: what it takes from the host. Input from the keys held this frame, a GUI that
// records the texts drawn and answers the host's click, a fixed screen, and PlayerPrefs kept in a small file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>
		/// GetAxis ignores the axis name and jumps straight to -1, 0 or 1, whereas Unity reads the
		/// named axis from its input settings and ramps key input smoothly.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return (Engine.keys.Contains("right") ? 1 : 0) - (Engine.keys.Contains("left") ? 1 : 0);
		}

		public static bool GetButton(string buttonName)
		{
			return Engine.keys.Contains(buttonName.ToLower());
		}

		public static bool GetButtonDown(string buttonName)
		{
			return GetButton(buttonName) && !Engine.lastKeys.Contains(buttonName.ToLower());
		}

		public static bool GetButtonUp(string buttonName)
		{
			return !GetButton(buttonName) && Engine.lastKeys.Contains(buttonName.ToLower());
		}
	}

	public class GUISkin : ScriptableObject
	{
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text)
		{
			Engine.texts.Add(text);
		}

		public static bool Button(Rect position, string text)
		{
			Engine.texts.Add(text);
			return text == Engine.click;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed in this stub, whereas Unity reports the real window size.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
	}

	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static float GetFloat(string key) => values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
		public static int GetInt(string key) => values.TryGetValue(key, out string value) ? int.Parse(value) : 0;
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetInt(string key, int value) => Set(key, value.ToString());

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
