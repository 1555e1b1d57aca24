using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host as a fresh launch would: the game's statics cleared, PlayerPrefs from a file.
public static class Play
{
	public static Host Start(params (string key, int value)[] prefs)
	{
		foreach (var t in typeof(GameManager).Assembly.GetTypes())
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsArray && f.GetValue(null) is Array a
						? Array.CreateInstance(f.FieldType.GetElementType(), a.Length)
						: f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		string path = Path.Combine(Path.GetTempPath(), "game-test-prefs.txt");
		File.WriteAllLines(path, prefs.Select(p => p.key + "=" + p.value));
		var host = new Host(path);
		host.Do("seed 7");
		return host;
	}

	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.active && g.name == name); }
}
