/*
 * Shows a rating of zero to three stars: ShowStar cancels any running animation and starts a
 * coroutine that hides every star, shows the parent, then turns on Stars[1] up to Stars[n] half a
 * second apart. Number keys 0 to 3 make the same call from Update. Instance holds the first
 * StarSystem to start.
 */
using UnityEngine;
using System.Collections;

public class StarSystem : MonoBehaviour {

	public static StarSystem Instance;
	public GameObject[] Stars;
	public GameObject Star_parent;

	// Use this for initialization
	void Start () {
		if (Instance == null) {
			Instance = this;		
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Alpha0)) {
			ShowStar (0);
	
		} else if (Input.GetKeyDown (KeyCode.Alpha1)) {
			ShowStar (1);
	
		} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
			ShowStar (2);
	
		
		} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
			ShowStar (3);
	
		
		}


	}

	public void ShowStar(int numOfStar)
	{
		// Stopping coroutines first keeps an earlier, longer animation from switching on stars
		// after a newer one has hidden them.
		StopAllCoroutines ();
		if (numOfStar == 0) {
			StartCoroutine (StarAnimation (0));
	
		} else if (numOfStar == 1) {
			StartCoroutine (StarAnimation (1));
	
		} else if (numOfStar == 2) {
			StartCoroutine (StarAnimation (2));
	
		
		} else if (numOfStar == 3) {
			StartCoroutine (StarAnimation (3));
	
		
		} else {
			Debug.Log ("Invalid Star");		
		}
	
	}

	IEnumerator StarAnimation(int star)
	{

		// Stars[0] is never switched back on, so for star 2 the sequence ends after one second
		// with Stars[1] and Stars[2] visible.
		for (int i = 0; i < Stars.Length; i++) {
			Stars[i].SetActive (false);		
		}
		Star_parent.SetActive (true);
		Debug.Log ("Thengo :"+star);
		if (star == 0) {
	
		} else if (star == 1) {
				Stars [0].SetActive (false);
				yield return new WaitForSeconds(.5f);
				Debug.Log ("Show Star");
			Stars [1].SetActive (true);
	
		} else if (star == 2) {
				Stars [0].SetActive (false);
				yield return new WaitForSeconds(.5f);
				Stars [1].SetActive (true);
				yield return new WaitForSeconds(.5f);
				Stars [2].SetActive (true);
	
		
		} else if (star == 3) {
				Stars [0].SetActive (false);
				yield return new WaitForSeconds(.5f);
				Stars [1].SetActive (true);
				yield return new WaitForSeconds(.5f);
				Stars [2].SetActive (true);
				yield return new WaitForSeconds(.5f);
				Stars [3].SetActive (true);
	
		
		} 
	
	}
}
