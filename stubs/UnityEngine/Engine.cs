// Stand-in for the engine's Time, Debug and PlayerPrefs, and the inspector attributes.
// PlayerPrefs are kept in PlayerPrefs.txt in the working directory, so progress outlives a run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// The last frame's length, scaled by timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (System.IO.File.Exists(File)) {
						foreach (string line in System.IO.File.ReadAllLines(File)) {
							string[] pair = line.Split('\t');
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key) {
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Values[key] = value;
			Save();
		}

		public static void DeleteAll () {
			Values.Clear();
			Save();
		}

		static void Save () {
			System.IO.File.WriteAllLines(File, values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
