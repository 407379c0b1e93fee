/*
 * Pops a balloon on any 2D trigger contact or on PowerEffect. It hides the renderer and disables
 * the collider so it can't be hit again, then adds MyPoint to GamePoolManager's score.
 */
using UnityEngine;

public class Ballon : MonoBehaviour {
	public int MyPoint;
	public bool IsBomb;
	public bool IsPowerBallon;
	public ParticleSystem Ps;
	public bool IsPower;
	void OnTriggerEnter2D(Collider2D col_enter){
		Debug.Log ("From Balloon");
		// Only a "Stone"-tagged contact plays effects: a normal balloon plays Ps, and a bomb
		// enables Ps's first child instead.
		if (col_enter.gameObject.tag == "Stone") {
			Debug.Log ("Stone");
				if (IsBomb == false) {
					Ps.Play ();
				} else {
					Ps.transform.GetChild (0).gameObject.SetActive (true);
				}

		}
		gameObject.GetComponent<Renderer>().enabled = false;
		gameObject.GetComponent<Collider2D>().enabled=false;
		GamePoolManager.Instance.PointCounter (MyPoint);
	}
	public void PowerEffect(){
		GetComponent<Renderer>().enabled = false;
		gameObject.GetComponent<Collider2D>().enabled=false;
		GamePoolManager.Instance.PointCounter (MyPoint);
		if (IsBomb == false) {
			Ps.Play ();

		} else {
			Ps.transform.GetChild (0).gameObject.SetActive (true);
		}
	}
}
