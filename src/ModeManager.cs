/*
 * Enables the one-minute mode button only when the "OneMin" flag is 1, a flag that ShopScreen sets
 * on purchase. Both modes load scenes by build index: OneMinuteMode clears both level numbers to
 * -1 and jumps two scenes ahead, one past the scene LevelsMode opens.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModeManager : MonoBehaviour {
	
	public Button oneminute;


	// Use this for initialization
	void Start () 
	{
		
		if(PlayerPrefs.GetInt("OneMin",0) == 1)
		{
		  oneminute.interactable=true;
		}
		else
		{
		  oneminute.interactable=false;
		}


	}

	void Update()
	{
	}
		
	public void LevelsMode()
	{
		SoundManager.Instance.PlayTapSound();
        Application.LoadLevel(Application.loadedLevel+1);
	}

	public void OneMinuteMode()
	{
		SoundManager.Instance.PlayTapSound();
		GamePoolManager.Gamelevel=-1;
		LevelScreen.LevelNo = -1;
        Application.LoadLevel(Application.loadedLevel+2);

	}
	
	public void Back()
	{
		SoundManager.Instance.PlayTapSound();
 	    Application.LoadLevel(Application.loadedLevel - 1);
	}
}
