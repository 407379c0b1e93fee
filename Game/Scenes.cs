using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
	}
}
