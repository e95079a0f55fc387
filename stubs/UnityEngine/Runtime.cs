// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, prefs and logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float levelStart;
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at one sixtieth of a second in this stub; Unity's deltaTime is the measured
		/// duration of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime { get { return 1f / 60f; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public enum KeyCode { Space, Escape, A, B, LeftArrow, RightArrow }
	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }
	public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		/// <summary>
		/// Only the left button (0) can read as pressed here; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static Vector3 acceleration { get { return Engine.Acceleration; } }
		public static DeviceOrientation deviceOrientation { get { return Engine.Orientation; } }
	}

	public static class Screen
	{
		public static int width { get { return (int)Engine.ScreenWidth; } }
		public static int height { get { return (int)Engine.ScreenHeight; } }
		public static float dpi { get { return Engine.ScreenDpi; } }
		public static ScreenOrientation orientation { get { return Engine.ScreenOrientation; } set { Engine.ScreenOrientation = value; } }
		public static int sleepTimeout { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public enum SystemLanguage { Basque, Catalan, English, French, German, Italian, Polish, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return Engine.levelToLoad != null; } }
		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		/// <summary>
		/// Only logs the address; Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>Follows the current culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "eu": return SystemLanguage.Basque;
					case "ca": return SystemLanguage.Catalan;
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "pl": return SystemLanguage.Polish;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class SystemInfo
	{
		/// <summary>Stable on one machine: a hash of its name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

	/// <summary>Kept in memory; Save writes them to Engine.PrefsFile, read back at first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(Engine.PrefsFile))
					foreach (string line in File.ReadAllLines(Engine.PrefsFile))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
						prefs[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
					}
				return prefs;
			}
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static void DeleteAll() { prefs = new Dictionary<string, object>(); }
		public static void Save()
		{
			File.WriteAllLines(Engine.PrefsFile, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string line = kind + Convert.ToString(message, CultureInfo.CurrentCulture);
			Engine.Logs.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		/// <summary>Pauses the editor in Unity; here it only logs.</summary>
		public static void Break() { Write("", "Debug.Break"); }
		/// <summary>
		/// Empty here; in Unity it draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
