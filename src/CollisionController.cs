/*
 * Handles a pooled projectile's 3D trigger hits like the 2D arrow. The helicopter or a bomb
 * balloon starts a one-time delayed level check. Any balloon hit hides the object and returns it
 * through SlingDrag.BackToPool. Each enable also starts a 10-second timer that returns it if no
 * hit did first. The shared static coinCounter is written to CoinCounter_Text every frame.
 */
using UnityEngine;

public class CollisionController : MonoBehaviour {
	public static int coinCounter = 0;
	public TextMesh CoinCounter_Text;
	private bool BacktoPool;

	public bool IsPowerStone;

	// Use this for initialization
	void Start () {
		CoinCounter_Text.text = coinCounter.ToString();
	}
	void OnEnable(){
		// Reset on every enable because pooled objects are reused; a stale true would stop the
		// timer from returning a reused projectile.
		BacktoPool = false;
		Invoke ("LateCheckForPool", 10f);
	}
	void LateCheckForPool(){
		if (BacktoPool == false) {
			SlingDrag.Instance.BackToPool (gameObject);
			BacktoPool = true;
		
		}
	}
	// Update is called once per frame
	void Update () {
		CoinCounter_Text.text = coinCounter.ToString();
	}
	void OnTriggerEnter(Collider col_enter){
		if (col_enter.name == "Helicopter") {
			Debug.Log ("Is Helicopter ohhhhh");
			SoundManager.Instance.BombPop ();
			HelicopterAnimation.Instance.StopHelicopterAnimation ();
			HelicopterAnimation.Instance.HelicopterBombAnimation ();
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
				SoundManager.Instance.BallonPop ();
			}
			gameObject.SetActive (false);
			SlingDrag.Instance.BackToPool (gameObject);
			// Marks the object as returned, so the pending LateCheckForPool won't hand it back to
			// the pool a second time.
			BacktoPool = true;
			if (IsPowerStone) {

				GamePoolManager.Instance.PowerStoneEffect ();

			}

		}
	}
	void LevelCompleteCheck(){
		GamePoolManager.Instance.CheckLevelCompletion ();
	}
}
