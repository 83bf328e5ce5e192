// Stand-in for the game engine's UnityEngine runtime services (not the engine): Time, Screen, Application, Debug, PlayerPrefs, QualitySettings, RenderSettings, Input, KeyCode, SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float timeScale = 1f;
		/// <summary>
		/// In this stub the frame time is always a thirtieth of a second times timeScale. Unity
		/// measures each real frame instead.
		/// </summary>
		public static float deltaTime => 1f / 30f * timeScale;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = "";
		public static void Quit() => Host.QuitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Out.WriteLine(message == null ? "Null" : message.ToString());
		public static void LogWarning(object message) => Host.Out.WriteLine("WARNING: " + (message ?? "Null"));
		public static void LogError(object message) => Host.Out.WriteLine("ERROR: " + (message ?? "Null"));
	}

	// Kept in "PlayerPrefs.txt" under Application.persistentDataPath, one "type<TAB>key<TAB>value" a line, invariant culture.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath => string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		/// <summary>
		/// Each Set here writes the file at once. Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }

		public static void Save()
		{
			string path = FilePath;
			if (path == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var sb = new StringBuilder();
			foreach (var p in values)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string val = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(val)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		internal static void Load()
		{
			values.Clear();
			string path = FilePath;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), val = Unescape(parts[2]);
				if (parts[0] == "i" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
				else if (parts[0] == "f" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
				else if (parts[0] == "s") values[key] = val;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
		/// <summary>
		/// In this stub only button 0 is ever held. Unity reports every mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && Host.held;
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.held && !Host.lastHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !Host.held && Host.lastHeld;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		internal static int active;
		public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
		public static Scene GetActiveScene() => new Scene { buildIndex = active };
	}
}
