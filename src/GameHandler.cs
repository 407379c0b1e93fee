/*
 * Parents a transform under one shared root object that survives scene loads, making the root
 * again whenever it is missing or destroyed.
 */
using UnityEngine;

public class GameHandler
{

	public const string NameOfPRIDALINParent = "Game_Parent";
	public static Transform GameParent;

	public static void MakeChildOfGameParent (Transform t)
	{
		if (!GameParent) {
			GameParent = new GameObject (NameOfPRIDALINParent).transform;		
            Object.DontDestroyOnLoad (GameParent);
		}
		t.parent = GameParent;
	}

}
