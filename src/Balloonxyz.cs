using UnityEngine;

public class Balloonxyz : MonoBehaviour {

	public Transform imageTrance;
	void Start () {
		imageTrance = gameObject.transform;
	}

	// Update is called once per frame
	void Update () {
		// Rises one world unit per second, independent of frame rate.
		imageTrance.transform.position += new Vector3(0f, 1f * Time.deltaTime, 0f);
	}
}
