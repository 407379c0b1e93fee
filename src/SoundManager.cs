/*
 * Keeps one sound player across scenes: the first instance becomes Instance and survives loads,
 * and any later copy destroys itself. It plays fixed clips on separate AudioSources and mutes
 * everything through AudioListener.volume. Escape maps to back navigation by scene name, and in
 * PlayArea it pauses or resumes through PauseController.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
		private static SoundManager instance;
		public static SoundManager Instance;
		public AudioClip ClickSounds;
		public AudioSource ADSButtons;
		public AudioSource ADSParticles;
		public AudioSource ADSSling;
		public AudioSource ADSExtra;
		public AudioSource BG;
		public static bool SoundState = true;
		public AudioClip BallonPopSound;
		public AudioClip BombPopSound;
		public AudioClip SlingDrag;
	    public AudioClip LevelFailed;
		public AudioClip LevelComplete;
		public AudioClip CheerUp;
		public string currentLevel;

	void Awake ()
	{
		
			if (Instance == null) {
					Instance = this;
					DontDestroyOnLoad(gameObject);
			} else if (Instance != this) {
					Destroy (gameObject);
			}
	
	}
	
	public static void SetSoundState (bool value)
	{
			// SoundState is static and is not saved here; PauseController writes the "Sound" pref
			// after each change.
			if (value) {
					AudioListener.volume = 1f;	
					SoundState = true;
			} else {
					AudioListener.volume = 0f;
					SoundState = false;
			}
	}

	public void PlayTapSound ()
	{
			ADSButtons.clip = ClickSounds;
			ADSButtons.Play ();
	}

	public void BallonPop ()
	{
			ADSParticles.clip = BallonPopSound;
			ADSParticles.Play ();
	}

	public void BombPop ()
	{
			ADSParticles.clip = BombPopSound;
			ADSParticles.Play ();
	}

	public void SlingShoot ()
	{
			ADSSling.clip = SlingDrag;
			ADSSling.Play (); 

	}

	public void PlayCheerSound ()
	{
			// Skipped while ADSExtra is busy, so a cheer is never cut off or restarted.
			if (!ADSExtra.isPlaying) {
					ADSExtra.clip = CheerUp;
					ADSExtra.Play ();
			}
	}

	public void PlayLevelComplete ()
	{
		// ADSParticles also plays pop sounds, so this replaces any pop that is still playing.
		ADSParticles.clip = LevelComplete;
		ADSParticles.Play ();
		PlayCheerSound ();
	}

	public void PlayLevelFailed ()
	{
			ADSParticles.clip = LevelFailed;
			ADSParticles.Play ();
	}

	void OnLevelWasLoaded(int id)
	{
		// currentLevel changes only here, so Escape acts on the name of the last scene loaded
		// while this object existed.
		currentLevel = Application.loadedLevelName;
		Debug.Log("NAME : " + currentLevel);
	}
	void Update ()
	{
			if (Input.GetKeyUp (KeyCode.Escape)) {

				if (currentLevel == "ThemeSelection") 
				{
					Application.LoadLevel("Title_Scene");
				} 
				else if (currentLevel == "ModeSelection") 
				{
					Application.LoadLevel("ThemeSelection");
				} 
				else if (currentLevel == "LevelSelection") 
				{
					Application.LoadLevel("ModeSelection");
				} 
				else if (currentLevel == "PlayArea") 
				{
					if(PauseController.isPause)
						PauseController.Instance.Action_Resume_Button();
					else
						PauseController.Instance.Action_Pause_Button();
				}
			}
	}
}
