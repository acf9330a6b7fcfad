// Stand-in for small Unity engine services: Debug (log lines; no drawing), PlayerPrefs (kept in
// memory and, when StandIn.Engine.PrefsPath is set, in a JSON file), JsonUtility (System.Text.Json),
// the attributes ContextMenu and RequireComponent, and the enums RuntimePlatform and Space.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			StandIn.Engine.Log(message == null ? "Null" : message.ToString());
		}

		// Editor line drawing: nothing is drawn here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public sealed class PlayerPrefs
	{
		private PlayerPrefs()
		{
		}

		// key -> boxed int or string
		internal static readonly Dictionary<string, object> table = new Dictionary<string, object>();
		internal static string path;

		public static int GetInt(string key)
		{
			if (table.TryGetValue(key, out object value) && value is int)
				return (int)value;
			return 0;
		}

		public static string GetString(string key)
		{
			if (table.TryGetValue(key, out object value) && value is string)
				return (string)value;
			return "";
		}

		public static void SetInt(string key, int value)
		{
			Write(key, value);
		}

		public static void SetString(string key, string value)
		{
			Write(key, value ?? "");
		}

		private static void Write(string key, object value)
		{
			table[key] = value;
			Save();
			if (StandIn.Engine.OnPrefWritten != null)
				StandIn.Engine.OnPrefWritten(key, value);
		}

		// The whole table, sorted by key.
		internal static List<KeyValuePair<string, object>> Snapshot()
		{
			List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>(table);
			list.Sort((p, q) => string.CompareOrdinal(p.Key, q.Key));
			return list;
		}

		private static void Save()
		{
			if (path == null)
				return;
			Dictionary<string, object> sorted = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> pair in Snapshot())
				sorted.Add(pair.Key, pair.Value);
			string json = JsonSerializer.Serialize(sorted, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, json);
		}

		// Replaces the table with the file's contents (an empty table if there is no file).
		internal static void Load()
		{
			table.Clear();
			if (path == null || !File.Exists(path))
				return;
			string text = File.ReadAllText(path);
			if (string.IsNullOrWhiteSpace(text))
				return;
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				foreach (JsonProperty prop in doc.RootElement.EnumerateObject())
				{
					int n;
					if (prop.Value.ValueKind == JsonValueKind.Number && prop.Value.TryGetInt32(out n))
						table[prop.Name] = n;
					else if (prop.Value.ValueKind == JsonValueKind.String)
						table[prop.Name] = prop.Value.GetString();
				}
			}
		}
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		public static string ToJson(object obj)
		{
			if (obj == null)
				return "";
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		// Bad JSON gives ArgumentException, as in the engine.
		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
				return default(T);
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		LinuxPlayer = 13
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}

namespace StandIn
{
	public static partial class Engine
	{
		/// <summary>
		/// The preferences file (JSON). Setting it loads the table from that file (empty if the file
		/// does not exist); every write then saves the whole table to it. Null: memory only.
		/// </summary>
		public static string PrefsPath
		{
			get { return UnityEngine.PlayerPrefs.path; }
			set
			{
				UnityEngine.PlayerPrefs.path = value;
				if (value != null)
					UnityEngine.PlayerPrefs.Load();
			}
		}

		/// <summary>Empties the preferences in memory; the file is left as it is.</summary>
		internal static void ClearPrefs()
		{
			UnityEngine.PlayerPrefs.table.Clear();
		}

		/// <summary>The preferences, sorted by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs
		{
			get { return UnityEngine.PlayerPrefs.Snapshot(); }
		}
	}
}
