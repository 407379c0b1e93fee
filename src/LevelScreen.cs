/*
 * Enables the level buttons at index 1 to 5 only when PlayerPrefs holds 1 under "l2" to "l6", so
 * Levels needs at least six entries; index 0 keeps its scene setting. A click stores the chosen
 * number in the static LevelNo, which survives the following load of the next scene by build
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelScreen : MonoBehaviour {
	
	public static int LevelNo = -1;
	public Button[] Levels;

	void OnEnable()
	{
		MyAdManager.Instace.ShowInterstitial();
		MyAdManager.Instace.LoadInterstitial();

	}
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("l2",0) == 1)
		{
		  Levels[1].interactable=true;
		}
		else
		{
		  Levels[1].interactable=false;
		}

		if(PlayerPrefs.GetInt("l3",0) == 1)
		{
           Levels[2].interactable=true;
		}
		else
		{
		  Levels[2].interactable=false;
		}


		if(PlayerPrefs.GetInt("l4",0) == 1)
		{
           Levels[3].interactable=true;
		}
		else
		{
		  Levels[3].interactable=false;
		}


		if(PlayerPrefs.GetInt("l5",0) == 1)
		{
           Levels[4].interactable=true;
		}
		else
		{
		  Levels[4].interactable=false;
		}


		if(PlayerPrefs.GetInt("l6",0) == 1)
		{
           Levels[5].interactable=true;
		}
		else
		{
		  Levels[5].interactable=false;
		}

	}

	public void UnLockAll()
	{
		// Overwrites both totals rather than adding to them, and leaves the level flags untouched.
		PlayerPrefs.SetInt("TotalCrystal",500);
		PlayerPrefs.SetInt("TotalPoints",100000);
		PlayerPrefs.Save();
	}

		void Update()
		{
		}
		
	public void Action_Back_Button()
	{
		SoundManager.Instance.PlayTapSound();
        Application.LoadLevel("ModeSelection");
	}

	public void LevelClicked(int lno)
	{
		LevelNo = lno;
		SoundManager.Instance.PlayTapSound();
		Application.LoadLevel(Application.loadedLevel+1);	
	}
	public void Back()
	{
			SoundManager.Instance.PlayTapSound();
			Application.LoadLevel(Application.loadedLevel - 1);	
	}
}
