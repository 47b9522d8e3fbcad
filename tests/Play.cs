// Drives the game as a player would: the example's own host, level loader and input runner.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	private readonly StringWriter log = new StringWriter();

	private readonly TextWriter console = Console.Out;

	protected Play()
	{
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
	}

	protected string Log { get { return log.ToString(); } }

	// Starts the game at the intro and plays the lines.
	protected void Start(params string[] lines)
	{
		Host.Start(saveFolder);
		Run(lines);
	}

	// Starts the game and skips the intro with a click.
	protected void Home(params string[] lines)
	{
		Start("mousedown 512 384", "mouseup 512 384");
		Run(lines);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Step(line);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	// Drags the tree down out of the panel and drops it at world (-1.12, -0.74).
	protected static readonly string[] PlaceTree = { "down 0 120 570", "move 0 120 560", "move 0 400 300", "up 0", "wait 0.5" };

	// The active piece of that name whose parent has that name.
	protected static GameObject Piece(string name, string parent)
	{
		return GameObject.FindGameObjectsWithTag("Object").SingleOrDefault(o => o.name == name && o.transform.parent.name == parent);
	}

	protected static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
	}
}
