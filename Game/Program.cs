/*
 * Registers the five scenes, then plays commands read from standard input.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Host.Run (Console.In);
	}
}
