/*
 * Shows the win or lose popup for a level and handles the popup buttons that reload the level,
 * advance to the next one or leave the scene. Each popup first shows an interstitial and requests
 * the next one, then hides the other popup and turns off the pause button's collider while it is
 * up. Navigation relies on static state that outlives scene loads, namely LevelScreen.LevelNo and
 * GamePoolManager.IsLevelCompleted.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour
{
		public static LevelController Instance;
		public GameObject LevelCompletionPopup;
		public GameObject LevelFailPopup;

		// Use this for initialization
		void Start ()
		{	
				if (Instance == null) {
					Instance = this;
				}
		}

		public void ShowLevelCompletionPopup (bool value)
		{
				MyAdManager.Instace.ShowInterstitial ();
				MyAdManager.Instace.LoadInterstitial ();

				LevelFailPopup.SetActive (false);
				LevelCompletionPopup.SetActive (true);
				PauseController.Instance.PauseButton.GetComponent<Collider> ().enabled = false;
		}

		public void ShowLevelFailPopup (bool value)
		{
				MyAdManager.Instace.ShowInterstitial ();
				MyAdManager.Instace.LoadInterstitial ();
				LevelCompletionPopup.SetActive (false);
				LevelFailPopup.SetActive (true);
				PauseController.Instance.PauseButton.GetComponent<Collider> ().enabled = false;

		}

		public void Action_Home ()
		{
				Debug.Log ("Home View");
				Application.LoadLevel ("Title_Scene");
		}

		public void Action_Next ()
		{
				Debug.Log ("Next Level");
				// LevelNo is static, so the reloaded copy of this scene reads the raised number.
				LevelScreen.LevelNo++;
				Application.LoadLevel (Application.loadedLevel);

		}

		public void Action_Retry ()
		{
				Debug.Log ("Retry game");
				GamePoolManager.IsLevelCompleted = false;
				Application.LoadLevel (Application.loadedLevel);
		}

		public void Action_Level ()
		{
				Debug.Log ("Go to Level Button");
				Application.LoadLevel ("LevelSelection");
		}

		public void Action_Share_Button ()
		{
				SoundManager.Instance.PlayTapSound ();	
				StartCoroutine (ShareScreenshot ());
		}

		IEnumerator ShareScreenshot ()
		{
				Debug.Log ("start Posting.....");
				// ReadPixels copies from the current render target, so the capture waits until the
				// frame has finished drawing.
				yield return new WaitForEndOfFrame ();
		
				int width = Screen.width;
				int height = Screen.height;
				Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
				tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
				tex.Apply ();

		
				UM_ShareUtility.ShareMedia ("Balloon Shooter \n", 
		              "https://apps.example/details?id=com.example.balloonshooter", tex);

				Destroy (tex);
		
		}
		
}
