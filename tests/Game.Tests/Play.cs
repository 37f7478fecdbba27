using System;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a scene as the host does: a clean player with its own PlayerPrefs file, the scene's log kept for asserts.
static class Play
{
	/// <summary>
	/// Scene files are looked up beside the test assembly, not in the source tree.
	/// </summary>
	public static readonly string Scenes = Path.Combine(AppContext.BaseDirectory, "scenes");
	public static StringWriter Log;
	public static string Prefs;

	public static void Start(string sceneText, string prefs = "")
	{
		Begin(prefs);
		Engine.LoadSceneText(sceneText, Scenes);
	}

	public static void File(string name, string prefs = "")
	{
		Begin(prefs);
		Engine.LoadScene(Path.Combine(Scenes, name));
	}

	// the scene's objects without its `at` lines, for a test that plays them itself
	public static void Objects(string name, string prefs = "")
	{
		string[] lines = System.IO.File.ReadAllLines(Path.Combine(Scenes, name));
		// Only lines that begin exactly with "at " are dropped. An indented "at" line stays in the
		// scene, and the other lines keep their order.
		Start(string.Join("\n", Array.FindAll(lines, l => !l.StartsWith("at "))), prefs);
	}

	static void Begin(string prefs)
	{
		// Every run gets a new prefs file with a unique name, so one test's PlayerPrefs never
		// reach the next.
		Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		// "Key=1;Lifes=3" is written as "Key\t1\nLifes\t3". Every ';' and '=' is replaced, so
		// neither may appear inside a key or value.
		System.IO.File.WriteAllText(Prefs, prefs.Replace(";", "\n").Replace("=", "\t"));
		Restart();
	}

	// a new start of the game on the PlayerPrefs the last run left
	public static void Restart()
	{
		// The log is replaced here, so Log holds only output since the latest start or restart.
		Log = new StringWriter();
		Engine.Output = Log;
		Engine.Reset(Prefs);
	}

	public static void Frames(int n)
	{
		Engine.Run(n);
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static T Get<T>(string name)
	{
		// GameObject.Find sees only active objects and returns null otherwise, so Get throws on a
		// hidden or missing name.
		return GameObject.Find(name).GetComponent<T>();
	}
}
