/*
 * Scales this object to match the orthographic camera's view, so a one-unit square at scale 1
 * fills the view. For example, orthographicSize 5 on a 1920x1080 screen gives a scale of 17.78 by
 * 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resize : MonoBehaviour 
{
	
	void Awake()
	{
		float screenHeight = Camera.main.orthographicSize * 2.0f;
        float screenWidth = screenHeight * Screen.width / Screen.height;
        transform.localScale = new Vector3(screenWidth, screenHeight, 1);	
	}

	[ContextMenu ("Menu Resize")]
	public void Doresize()
	{
		float screenHeight = Camera.main.orthographicSize * 2.0f;
        float screenWidth = screenHeight * Screen.width / Screen.height;
        transform.localScale = new Vector3(screenWidth, screenHeight, 1);	
	}
	
	void Update()
	{
	}
}
