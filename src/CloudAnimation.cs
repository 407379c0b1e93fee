/*
 * Moves CloudeObj from StartPoint to EndPoint over and over. It waits StartWait seconds first,
 * pauses half a second at the end of each pass, then snaps back to the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudAnimation : MonoBehaviour {

	public GameObject CloudeObj;

	public Transform StartPoint;
	public Transform EndPoint;
	public float _Speed;
	public float StartWait;
	void Start () {

		StartCoroutine (DoCloudAnimation ());
	}
	IEnumerator DoCloudAnimation(){
		yield return new WaitForSeconds (StartWait);
		while (true) {
			float i = 0;
			// Progress gains deltaTime/_Speed per frame, so a _Speed of 4 gives a pass of about 4
			// seconds.
			float Increment = 1 / _Speed;
			while (i < 1) {
				i += Increment * Time.deltaTime;
				CloudeObj.transform.position = Vector3.Lerp (StartPoint.position, EndPoint.position, i);
				yield return null;
			}
			yield return new WaitForSeconds (0.5f);
			CloudeObj.transform.position = StartPoint.position;
		}
	}
}
