using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with the example's build list; each test drives it with the player's typed commands.</summary>
public abstract class Run : IDisposable
{
	static Run() => Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "tunnel-test-prefs.txt"));

	protected readonly StringWriter printed = new StringWriter();

	protected Run()
	{
		Host.Reset(7);
		Scenes.Register();
		Console.SetOut(printed);
	}

	/// <summary>Runs the commands in order and returns the last status line.</summary>
	protected static string Do(params string[] commands)
	{
		string status = null;
		foreach (var c in commands) status = Player.Do(c);
		return status;
	}

	protected static GameController GC => Host.All<GameController>().First();

	/// <summary>Starts a run and waits until the launch has handed over and an obstacle has spawned.</summary>
	protected static GameController Race()
	{
		Do("pref speed 200", "pref handling 3", "scene 2", "wait 8");
		return GC;
	}

	// No script may throw along the way.
	public void Dispose() => Assert.Equal(0, Host.errors);
}
