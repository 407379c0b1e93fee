// Stand-in for Unity's PlayerPrefs: ints, floats and strings by key, kept in memory and written by
// Save to the file named by PLAYERPREFS_FILE (else playerprefs.txt in the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float> ();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store;
		static string FilePath => Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Store Data => store ?? (store = File.Exists (FilePath) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (FilePath)) : new Store ());

		static void Remove (string key)
		{
			Data.Ints.Remove (key);
			Data.Floats.Remove (key);
			Data.Strings.Remove (key);
		}

		public static bool HasKey (string key) => Data.Ints.ContainsKey (key) || Data.Floats.ContainsKey (key) || Data.Strings.ContainsKey (key);
		public static int GetInt (string key, int defaultValue = 0) => Data.Ints.TryGetValue (key, out var v) ? v : defaultValue;
		public static float GetFloat (string key, float defaultValue = 0) => Data.Floats.TryGetValue (key, out var v) ? v : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Data.Strings.TryGetValue (key, out var v) ? v : defaultValue;

		public static void SetInt (string key, int value)
		{
			Remove (key);
			Data.Ints [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			Remove (key);
			Data.Floats [key] = value;
		}

		public static void SetString (string key, string value)
		{
			Remove (key);
			Data.Strings [key] = value;
		}

		public static void DeleteAll () => store = new Store ();
		/// <summary>
		/// Prefs reach the file only through this call; Unity also writes them to disk when the
		/// application quits.
		/// </summary>
		public static void Save () => File.WriteAllText (FilePath, JsonSerializer.Serialize (Data));
	}
}
