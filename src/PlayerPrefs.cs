using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Utilities
{
	/// <summary>
	/// Saved values, kept in memory; Flush writes them to a file in persistentDataPath, and the
	/// first use reads that file back.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> Data;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, int> Load()
		{
			if (Data == null) {
				Data = new Dictionary<string, int>();
				if (File.Exists(FilePath)) {
					foreach (string Line in File.ReadAllLines(FilePath)) {
						string[] Pair = Line.Split('\t');
						Data[Pair[0]] = int.Parse(Pair[1]);
					}
				}
			}
			return Data;
		}

		public static int GetInt(string Key, int DefaultValue = 0)
		{
			int Value;
			return Load().TryGetValue(Key, out Value) ? Value : DefaultValue;
		}

		public static void SetInt(string Key, int Value)
		{
			Load()[Key] = Value;
		}

		public static void SetBool(string Key, bool Value)
		{
			SetInt(Key, Value ? 1 : 0);
		}

		public static void Flush()
		{
			File.WriteAllLines(FilePath, Load().Select(Pair => Pair.Key + "\t" + Pair.Value));
		}
	}
}
