// Starts the game on an input script: dotnet run --project example -- example/play.txt [save folder]
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.WriteLine("usage: dotnet run --project example -- SCRIPT [SAVE_FOLDER]");
			return 2;
		}

		Host.Start(args.Length > 1 ? args[1] : null);
		foreach (string line in File.ReadLines(args[0]))
		{
			if (!Host.Step(line)) return 0;
		}

		Host.Step("quit");
		return 0;
	}
}
