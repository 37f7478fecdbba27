// The start: does Unity's part for the game. Loads a scene file, runs its frames, applies its `at` lines,
// prints Debug.Log output and, at the end, the state of every object named in a print line.
using System;
using UnityEngine.Hosting;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: dotnet run --project host -- <file.scene> [frames]");
			return 2;
		}
		int frames = args.Length > 1 ? int.Parse(args[1]) : 300;
		Engine.Reset();
		Engine.LoadScene(args[0]);
		for (int i = 0; i < frames && !Engine.QuitAsked; i++) {
			Engine.Step();
		}
		Console.WriteLine("-- after frame " + Engine.Frame + " (scene " + Engine.CurrentScene + ")");
		foreach (string line in Engine.FinalState()) {
			Console.WriteLine(line);
		}
		return 0;
	}
}
