/*
 * Handles an arrow's 2D trigger hits. The "Helicopter" collider and bomb balloons play the bomb
 * sound and schedule a delayed level-completion check, and other balloons play a pop. Any balloon
 * hit hides the arrow. lateOff hides it 2.5 seconds after being called.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public bool IsShoot;
	public bool IsHitOne;
	public bool IsPowerStone;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void lateOff(){
		Invoke ("Off", 2.5f);
	}
	void Off(){
		gameObject.SetActive (false);
	}
	void OnTriggerEnter2D(Collider2D col_enter){
		
		if (col_enter.name == "Helicopter") {
			Debug.Log ("Is Helicopter ohhhhh");
			SoundManager.Instance.BombPop ();
			HelicopterAnimation.Instance.StopHelicopterAnimation ();
			HelicopterAnimation.Instance.HelicopterBombAnimation ();
			// The static flag lets only the first helicopter or bomb hit schedule the check; later
			// hits schedule nothing while it stays true.
			if (GamePoolManager.IsLevelCompleted == false) {
				GamePoolManager.IsLevelCompleted = true;
				Invoke ("LevelCompleteCheck", 1.5f);

			}
		
		} else if (col_enter.gameObject.tag == "Ballon") {

			if (col_enter.GetComponent<Ballon> ().IsBomb) {
				Debug.Log ("IsBomb ohhhhh");
				SoundManager.Instance.BombPop ();

				if (GamePoolManager.IsLevelCompleted == false) {
					GamePoolManager.IsLevelCompleted = true;
					Invoke ("LevelCompleteCheck", 1f);

				}

			} else if(col_enter.GetComponent<Ballon>().IsPower){
				
				SoundManager.Instance.BallonPop();
				gameObject.SetActive (false);


			}else {
				Debug.Log ("From Arrow");
				SoundManager.Instance.BallonPop ();
			}
			// This runs for every balloon hit, whatever the balloon's flags; the helicopter branch
			// leaves the arrow active.
			gameObject.SetActive (false);
			if (IsPowerStone) {

				GamePoolManager.Instance.PowerStoneEffect ();

			}

		}
	}


	void LevelCompleteCheck(){
		GamePoolManager.Instance.CheckLevelCompletion ();
	}
}
