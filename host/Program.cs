using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part of starting the game. Registers the scene builders, loads
/// scene 0, then runs the commands typed on standard input, one a line, until their end or quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (!Commands.Run(line))
				break;
		}
	}
}
