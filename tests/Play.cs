using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh PlayerPrefs file of its own, and captures what
/// it prints.
/// </summary>
public static class Play
{
	public static StringWriter Printed;

	/// <summary>
	/// A first launch on new prefs; with keep, the next launch on the prefs the last one saved.
	/// </summary>
	public static void Start(bool keep = false)
	{
		if (!keep)
			System.Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		Printed = new StringWriter();
		Engine.Output = Printed;
		Engine.Reset();
		Scenes.Register();
		Engine.Start();
	}

	/// <summary>
	/// Runs the typed commands, one a line, as the host does.
	/// </summary>
	public static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}
}
