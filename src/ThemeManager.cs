/*
 * Sets up the theme picker: themes 2 to 4 unlock only when their saved flags t2, t3 or t4 equal 1;
 * otherwise a lock overlay shows and the button is disabled. Picking a theme stores it in the
 * static CurrentTheme and loads the next scene, and Home loads the previous one.
 */
using UnityEngine;
using UnityEngine.UI;
public class ThemeManager : MonoBehaviour
{
		public Button[] ThemeButton;
		public GameObject[] LockButton;
		public static int CurrentTheme=0;
		// Use this for initialization
		void Start ()
		{
				// Index 0 is not set here, so the first theme keeps its state from the scene.
				if (PlayerPrefs.GetInt ("t2", 0) == 1) {
						LockButton [1].SetActive (false);
						ThemeButton [1].interactable = true;
				} else {
						LockButton [1].SetActive (true);
						ThemeButton [1].interactable = false;
				}
				if (PlayerPrefs.GetInt ("t3", 0) == 1) {
						LockButton [2].SetActive (false);
						ThemeButton [2].interactable = true;
				} else {
						LockButton [2].SetActive (true);
						ThemeButton [2].interactable = false;
				}
				if (PlayerPrefs.GetInt ("t4", 0) == 1) {
						LockButton [3].SetActive (false);
						ThemeButton [3].interactable = true;
				} else {
						LockButton [3].SetActive (true);
						ThemeButton [3].interactable = false;
				}


		}

		public void UnlockAllTheme ()
		{
				// Nothing is written to PlayerPrefs, so the locks return on the next Start.
				for (int i=0; i<ThemeButton.Length; i++) {
						LockButton [i].SetActive (false);
						ThemeButton [i].interactable = true;
				}
		
		}

		// Update is called once per frame
		void Update ()
		{
		
		}

		public void SelectedTheme (int Themeno)
		{
				SoundManager.Instance.PlayTapSound ();

				CurrentTheme = Themeno;
				Application.LoadLevel (Application.loadedLevel + 1);
		}

		public void Home ()
		{
				SoundManager.Instance.PlayTapSound ();
				Application.LoadLevel (Application.loadedLevel - 1);
		}

}
