/*
 * Runs the main menu: on start it initialises and shows a banner through MyAdManager.Instace, then
 * restores the sound setting from the saved Sound key. Sound_On_Off flips SoundManager's state,
 * and SetSoundTexture both swaps the button sprite and saves the state, so the saved key follows
 * each toggle. Share captures the screen at the end of the frame and hands it to UM_ShareUtility.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Controller : MonoBehaviour
{
		public const string BannerAdId = "YOUR_BANNER_AD_UNIT_ID";
		public const string IntertitialAdId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		public Button SoundButton;
		public Sprite SoundOn, SoundOff;
		public Texture2D tex;
		// Use this for initialization
		void Start ()
		{
				MyAdManager.Instace.Init ();
				MyAdManager.Instace.LoadBanner ();
				MyAdManager.Instace.ShowBanner ();
				//Setting sound 
				if (PlayerPrefs.HasKey ("Sound")) {
						if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
								SoundManager.SetSoundState (true);		
				
						} else {
								SoundManager.SetSoundState (false);	
						}
						SetSoundTexture ();
				} else {
						// With no saved key, sound defaults to on and the key is written as 1.
						SoundManager.SetSoundState (true);
						PlayerPrefs.SetInt ("Sound", 1);
						PlayerPrefs.Save ();
						SetSoundTexture ();
		
				}
		}

	
		//calling when user click on play button
		public void Action_Game_Play_Button ()
		{
				Debug.Log ("Game Play");

				SoundManager.Instance.PlayTapSound ();
				Application.LoadLevel (1);
		}
	//	calling when user click on Share button
		public void Action_Share_Button ()
		{
				SoundManager.Instance.PlayTapSound ();
				StartCoroutine (ShareScreenshot ());
		}
	//Function for share screenshot on social site
		private IEnumerator  ShareScreenshot ()
		{
				Debug.Log ("start Posting.....");
				// Reading pixels is only valid once the frame has finished rendering, so the
				// capture waits for the end of the frame.
				yield return new WaitForEndOfFrame ();
				int width = Screen.width;
				int height = Screen.height;
				// This local tex hides the serialized tex field; only the local one is filled and
				// destroyed.
				Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
				tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
				tex.Apply ();
				UM_ShareUtility.ShareMedia ("Balloon Shooter \n", "https://play.google.com/store/apps/details?id=com.vallelia.balloonshooter", tex);	
				Destroy (tex);
		}
		//turn off on sound
		public void Sound_On_Off ()
		{
				SoundManager.Instance.PlayTapSound ();
				if (SoundManager.SoundState) {
						SoundManager.SetSoundState (false);
				} else {
						SoundManager.SetSoundState (true);
				}
				SetSoundTexture ();
		
		}
		//toggle for sound button
		void SetSoundTexture ()
		{
				if (SoundManager.SoundState) {
						SoundButton.image.sprite = SoundOn;
						PlayerPrefs.SetInt ("Sound", 1);
						PlayerPrefs.Save ();
				} else {
						SoundButton.image.sprite = SoundOff;
						PlayerPrefs.SetInt ("Sound", 0);
						PlayerPrefs.Save ();
				}
		
		}
	
}
