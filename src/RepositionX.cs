/*
 * When Reposition is set, scales the local x position by the screen aspect over Reference_Aspect
 * and applies it 0.05 s after Start. At 16:9, x = 2 becomes 1.778 * 2 / 1.333, about 2.67.
 */
using UnityEngine;

public class RepositionX : MonoBehaviour {

	public float Reference_Aspect = 1.33333f;
	private float screen_width, screen_height;
	private Vector3 pos;
	public bool Reposition = false;
	private Transform _transform;
	
	private void DelayRepos()
	{
		_transform.localPosition = pos;
	}
	void Start () 
	{
		_transform = transform; 
		screen_width = Screen.width;
		screen_height = Screen.height;
		pos = _transform.localPosition;
		
		if(Reposition)
		{
			float aspect = screen_width/screen_height;
			pos.x = aspect*(pos.x/Reference_Aspect);
			Invoke("DelayRepos",0.05f);
		}
		
		
	}

}
