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

	// Runs the game on, a frame at a time, until done holds.
	public static void Until(Host host, Func<bool> done, float seconds = 300)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) host.Do("wait 0.034");
		Assert.True(done(), "not reached in " + seconds + " s");
	}

	// Puts a copy of one of the map's prefabs on the track ahead of the player, as the triggers do.
	public static GameObject Place(Transform prefab, float ahead)
	{
		var t = (Transform)UnityEngine.Object.Instantiate(prefab);
		var p = UserController._this.transform.position;
		t.position = new Vector3(p.x, p.y + 20, p.z + ahead);
		return t.gameObject;
	}
}
