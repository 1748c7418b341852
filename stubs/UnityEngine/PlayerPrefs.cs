// Stand-in for Unity's PlayerPrefs: a key-value store in memory, written as JSON to StandIn.PlayerPrefsPath
// on Save (and Application.Quit), read back from that file at first use after a Reset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;

		internal static void Clear()
		{
			values.Clear();
			loaded = false;
		}

		static Dictionary<string, object> Store
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					Read();
				}
				return values;
			}
		}

		sealed class FileContent
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();

			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();

			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static void Read()
		{
			string path = StandIn.PlayerPrefsPath;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return;
			}
			FileContent content = JsonSerializer.Deserialize<FileContent>(File.ReadAllText(path));
			if (content == null)
			{
				return;
			}
			foreach (KeyValuePair<string, int> pair in content.Ints)
			{
				values[pair.Key] = pair.Value;
			}
			foreach (KeyValuePair<string, float> pair in content.Floats)
			{
				values[pair.Key] = pair.Value;
			}
			foreach (KeyValuePair<string, string> pair in content.Strings)
			{
				values[pair.Key] = pair.Value;
			}
		}

		public static void Save()
		{
			string path = StandIn.PlayerPrefsPath;
			// With no path set, Save keeps the values in memory only in this stub, unlike Unity,
			// which always writes them to the platform's store.
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			FileContent content = new FileContent();
			foreach (KeyValuePair<string, object> pair in Store)
			{
				switch (pair.Value)
				{
					case int i:
						content.Ints[pair.Key] = i;
						break;
					case float f:
						content.Floats[pair.Key] = f;
						break;
					default:
						content.Strings[pair.Key] = (string)pair.Value;
						break;
				}
			}
			File.WriteAllText(path, JsonSerializer.Serialize(content));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Store.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Store.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Store.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Store[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Store[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Store[key] = value ?? "";
		}
	}
}
