using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does Unity's part with no screen. Options: --data DIR (default ./data), --seed N (default 0),
/// --start SECTION (the endless map opens on that section prefab of SECTIONS/ instead of the Start Section).
/// Reads one command a line from standard input (see Driver); end of input quits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		int seed = 0;
		string start = null;
		for (int i = 0; i < args.Length; i += 2)
		{
			if (i + 1 < args.Length && args[i] == "--data")
				data = Path.GetFullPath(args[i + 1]);
			else if (i + 1 < args.Length && args[i] == "--seed" && int.TryParse(args[i + 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out seed))
				continue;
			else if (i + 1 < args.Length && args[i] == "--start")
				start = args[i + 1];
			else
			{
				Console.Error.WriteLine("usage: dotnet run --project play [-- --data DIR --seed N --start SECTION]");
				return 2;
			}
		}

		Host.Reset(data, seed);
		Scenes.Register();
		if (start != null)
		{
			GameObject section = (GameObject)Resources.Load("SECTIONS/" + start);
			if (section == null)
			{
				Console.Error.WriteLine("no section named " + start);
				return 2;
			}
			World.StartSection = section.GetComponent<MapSection>();
		}
		Host.LoadScene(Scenes.Entry);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			Driver.Execute(line);
		if (!Host.QuitRequested)
			Application.Quit();
		return 0;
	}
}
