using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the start's scene with a fresh PlayerPrefs file (or a given one) and collects the lines the
/// start prints, so that tests drive the game with the same calls the typed commands use.
/// </summary>
public static class TestGame
{
	public static string NewPrefs()
	{
		string path = Path.Combine(Path.GetTempPath(), "flick-test-" + Path.GetRandomFileName() + ".txt");
		File.Delete(path);
		return path;
	}

	public static GameHost Start(string build = "Free", string prefs = null, List<string> printed = null)
	{
		GameHost host = GameHost.Start(build, prefs ?? NewPrefs(), 1);
		if (printed != null)
			host.Print = printed.Add;
		return host;
	}

	/// <summary>A fresh start, run through the loading screen to the main menu.</summary>
	public static GameHost AtMainMenu(string build = "Free", string prefs = null)
	{
		GameHost host = Start(build, prefs);
		host.Wait(9);
		return host;
	}

	public static List<string> ScreenNames(GameHost host)
	{
		List<string> names = new List<string>();
		foreach (UnityEngine.GameObject go in host.Screens())
			names.Add(go.name);
		return names;
	}

	/// <summary>Runs act with the console captured; returns the "[native] ..." lines it printed.</summary>
	public static List<string> Native(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return new List<string>(captured.ToString().Split(Environment.NewLine)).FindAll(l => l.StartsWith("[native]"));
	}

	/// <summary>The value of a text that Show prints as "  name: value" (the last one printed); null when none shows.</summary>
	public static string Shown(GameHost host, string name)
	{
		string value = null;
		foreach (string line in host.Show())
			if (line.StartsWith("  " + name + ": "))
				value = line.Substring(name.Length + 4);
		return value;
	}
}
