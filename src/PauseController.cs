using UnityEngine;
using UnityEngine.UI;
public class PauseController : MonoBehaviour {

	public GameObject Pause_Screen;
	public static PauseController Instance;
	public GameObject PauseButton;
	public static bool isPause=false;
	public Button SoundButton;
	public Sprite SoundOn,SoundOff;
	// Use this for initialization
	void Start () 
	{
		// Only the first instance sets Instance; after a reload the old one is destroyed and counts
		// as null, so the new one takes its place.
		if(Instance == null)
		{
			Instance = this;
		}
		isPause=false;//a new play area starts unpaused, also after leaving a paused one
		SetSoundTexture();

	}
	
	public void Action_Pause_Button()
	{
        isPause=true;
		SoundManager.Instance.PlayTapSound();
		Pause_Screen.SetActive(true);
		// timeScale 0 stops deltaTime-driven gameplay; leaving the scene sets it back to 1 so the
		// next scene is not frozen.
		Time.timeScale = 0;
		PauseButton.GetComponent<Collider>().enabled = false;
	}
	
	public void Action_Resume_Button()
	{
		isPause=false;
		SoundManager.Instance.PlayTapSound();
		Pause_Screen.SetActive(false);
		Time.timeScale = 1;
		PauseButton.GetComponent<Collider>().enabled = true;
	}

	public void Action_Level_Button()
	{
		SoundManager.Instance.PlayTapSound();
		Time.timeScale = 1;	
		Application.LoadLevel("LevelSelection");
	}

	public void Action_Home_Button()
	{
		 SoundManager.Instance.PlayTapSound();
		 Time.timeScale = 1;
         Application.LoadLevel("Title_Scene");
		
	}

    public void Sound_On_Off()
    {
      SoundManager.Instance.PlayTapSound();
    	if(SoundManager.SoundState)
			{
					SoundManager.SetSoundState(false);
			}
		else
			{
               SoundManager.SetSoundState(true);
			}

		  SetSoundTexture();
    }

		/// <summary>
		/// Besides the sprite, this also writes the Sound pref, so Start saves the current state
		/// each time.
		/// </summary>
		private void SetSoundTexture()
		{
				if (SoundManager.SoundState) {
						SoundButton.image.sprite = SoundOn;
						PlayerPrefs.SetInt("Sound",1);
						PlayerPrefs.Save();
				} else {
						SoundButton.image.sprite = SoundOff;
					    PlayerPrefs.SetInt("Sound",0);
						PlayerPrefs.Save();
				}
		}
}
