/*
 * Reads startup options in pairs, starts a GameHost, then turns each typed line into one host call
 * until the host sets Quit, stdin ends or "quit" is typed. A malformed command prints "bad
 * command" and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;

/// <summary>
/// The start: dotnet run --project host -- [--build Free|Premium|Custom] [--prefs FILE] [--seed N],
/// then typed commands, one a line: click NAME, swipe X1 Y1 X2 Y2 [SECONDS], key NAME, wait SECONDS,
/// app pause|resume, show, quit.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string build = "Free";
		string prefs = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
		int seed = 0;
		// Options are read in name/value pairs, so a trailing option with no value is ignored:
		// with only "--seed", the loop never runs and seed stays 0.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--build": build = args[i + 1]; break;
				case "--prefs": prefs = Path.GetFullPath(args[i + 1]); break;
				case "--seed": seed = int.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		GameHost host = GameHost.Start(build, prefs, seed);
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			// The command is the text before the first space, so "swipe 10 20  30 40" gives
			// command "swipe" and a = [10, 20, 30, 40], with empty entries dropped and duration
			// 0.2.
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (command)
				{
					case "click":
						// Click gets the whole rest rather than a[0], so item names containing
						// spaces stay intact.
						if (!host.Click(rest))
							Console.WriteLine("no active item named " + rest);
						break;
					case "swipe":
						host.Swipe(F(a[0]), F(a[1]), F(a[2]), F(a[3]), a.Length > 4 ? F(a[4]) : 0.2f);
						break;
					case "key":
						host.Key(rest);
						break;
					case "wait":
						host.Wait(F(rest));
						break;
					case "app":
						// Any argument other than "pause", including none, resumes.
						host.AppPause(rest == "pause");
						break;
					case "show":
						foreach (string s in host.Show())
							Console.WriteLine(s);
						break;
					case "quit":
						return 0;
					default:
						Console.WriteLine("commands: click NAME, swipe X1 Y1 X2 Y2 [SECONDS], key NAME, wait SECONDS, app pause|resume, show, quit");
						break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// A swipe with fewer than four numbers fails at a[3] with
				// IndexOutOfRangeException, and a non-number fails with FormatException; both end
				// up here.
				Console.WriteLine("bad command: " + line);
			}
		}
		return 0;
	}

	static float F(string s)
	{
		// Parsing with the invariant culture makes "0.5" read the same whatever the machine's
		// locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
