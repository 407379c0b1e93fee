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

	/// <summary>Starts the game at the title, as the program does, then loads the scene if one is named.</summary>
	protected static void Begin (string scene = null)
	{
		Host.LoadLevel (0);
		if (scene != null)
			Host.LoadLevel (scene);
	}

	protected static void Click (string name) => Assert.True (Host.Click (name), name + " could not be clicked");
	protected static GameObject Find (string name) => Host.Find (name);
	protected static string Text (string name) => Host.Find (name).GetComponent<TextMesh> ().text;
	protected static bool On (string name) => Host.Find (name).GetComponent<UnityEngine.UI.Button> ().interactable;

	/// <summary>What was printed since the last call.</summary>
	protected string Printed ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}
}
