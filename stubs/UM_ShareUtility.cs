// Stand-in for the device's share sheet: prints what would be shared.
using UnityEngine;

public static class UM_ShareUtility
{
	public static void ShareMedia (string caption, string message, Texture2D texture) =>
		Debug.Log ("share: " + caption.Trim () + " " + message + " " + texture.width + "x" + texture.height + " image");
}
