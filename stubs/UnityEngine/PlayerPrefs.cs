// Stand-in for Unity (UnityEngine): PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath (read when first used, written at every change).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Nothing in this stub throws this exception, while Unity throws it when setting a value would
	/// take the preferences past the storage allowed for them.
	/// </summary>
	public class PlayerPrefsException : Exception { }

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;

		static Dictionary<string, object> Values
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (values == null || f != file)
				{
					file = f;
					values = !File.Exists(f) ? new Dictionary<string, object>() : JObject.Parse(File.ReadAllText(f)).Properties().ToDictionary(p => p.Name,
						p => p.Value.Type == JTokenType.Integer ? (int)p.Value : p.Value.Type == JTokenType.Float ? (float)p.Value : (object)(string)p.Value);
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void Save()
		{
			var v = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonConvert.SerializeObject(v, Formatting.Indented));
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		internal static void Forget() => values = null;
	}
}
