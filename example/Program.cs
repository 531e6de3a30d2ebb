using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, loads it in the first frame, then reads one command a line until
/// quit or the end of the input, printing what the game shows after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene scene = GameScene.build();
		EngineHost.frame();
		Console.WriteLine(scene.status());
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit") break;
			if (line == "") continue;
			string error = scene.run(line);
			if (error != "") Console.WriteLine("error: " + error);
			Console.WriteLine(scene.status());
		}
		EngineHost.unload();
	}
}
