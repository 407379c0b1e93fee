/*
 * Points the static instance field at the last started clock and sets degreesInMinute to 6; Update
 * does nothing.
 */
using UnityEngine;

public class ClockManager : MonoBehaviour {


	public Transform hourTransform;
	public Transform minuteTransform, secondTransform;
	public float degreesInHour, degreesInMinute, degreesInSecond;
	public static ClockManager instance;
	void Start () {
		instance = this;
		degreesInMinute= 6;
	}
	
	// Update is called once per frame
	void Update () {
		

	}
}
