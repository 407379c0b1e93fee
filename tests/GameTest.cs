using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts afresh: no objects, no prefs (in a file of its own), output captured.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	static GameTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "balloon-test-prefs-" + Environment.ProcessId + ".txt"));
		Scenes.Register ();
	}

	protected GameTest ()
	{
		Console.SetOut (output);
		Host.Reset ();
	}

	public void Dispose () => Console.SetOut (console);

	/// <summary>What was printed since the last call.</summary>
	protected string Printed ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}
}
