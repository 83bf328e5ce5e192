// Stand-in for the PlayerPrefsX array-prefs helper the custom park code calls: bools, int arrays and Vector3s kept as invariant-culture strings in PlayerPrefs.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	static string F(float f) => f.ToString("R", CultureInfo.InvariantCulture);
	static float P(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
	static string V(Vector3 v) => F(v.x) + ";" + F(v.y) + ";" + F(v.z);
	static Vector3 ParseV(string s) { string[] p = s.Split(';'); return p.Length == 3 ? new Vector3(P(p[0]), P(p[1]), P(p[2])) : Vector3.zero; }

	public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
	public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;

	public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", (values ?? new int[0]).Select(i => i.ToString(CultureInfo.InvariantCulture))));
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : s.Split(',').Select(x => int.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0).ToArray();
	}

	public static void SetVector3(string key, Vector3 value) => PlayerPrefs.SetString(key, V(value));
	public static Vector3 GetVector3(string key) => PlayerPrefs.HasKey(key) ? ParseV(PlayerPrefs.GetString(key)) : Vector3.zero;

	public static void SetVector3Array(string key, Vector3[] values) => PlayerPrefs.SetString(key, string.Join("|", (values ?? new Vector3[0]).Select(V)));
	public static Vector3[] GetVector3Array(string key)
	{
		string s = PlayerPrefs.GetString(key);
		return s == "" ? new Vector3[0] : s.Split('|').Select(ParseV).ToArray();
	}
}
