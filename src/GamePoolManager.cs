/*
 * Runs a balloon-shooting level. At start-up it builds pools of balloons, then spawns them along
 * three lanes on a schedule set per level and recycles each one when it reaches the end of its
 * lane. When the level ends it rates the player by hit count and saves rewards to PlayerPrefs.
 * Start fills the pools, waits one second and calls LevelGenration, which starts either the
 * endless timed mode (level -1) or one of six StartLevelN coroutines. Each spawn moves an object
 * from a free list to its use list and hands it to MoveObject, which moves it back when its flight
 * ends. PointCounter accumulates Score and HitCounter during play, and CheckLevelCompletion reads
 * them once, guarded by the static IsLevelCompleted flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine ;
public class GamePoolManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts and the Invoke callback reach this manager through it. It
	/// points to the most recently awakened instance.
	/// </summary>
	public static GamePoolManager Instance = null;
    public GameObject Clock;
    public static int Gamelevel;
	public List<GameObject> BaloonPrefab;
	public Texture2D[] TexBaloon;
	public Texture2D PowerBallon;
	public Texture2D PowerStoneTex;
	/// <summary>
	/// Pool of ordinary balloons. An object sits in FreeList while parked and inactive, and in
	/// UseList while flying. Spawners remove it from FreeList, and MoveObject puts it back when its
	/// lerp finishes.
	/// </summary>
	public List<GameObject> FreeList = new List<GameObject>();
	public List<GameObject> UseList = new List<GameObject>();
	/// <summary>
	/// Bomb pool, filled in Start with one bomb per prefab (texture index 7). Only levels 3 to 6
	/// draw from it.
	/// </summary>
	public List<GameObject> BombFreeList = new List<GameObject>();
	public List<GameObject> BombUseList = new List<GameObject>();
	/// <summary>
	/// Power balloon pool: four objects worth 50 points each, drawn by levels 2 to 6.
	/// </summary>
	public List<GameObject> PowerBallonFreeList = new List<GameObject>();
	public List<GameObject> PowerBallonUseList = new List<GameObject>();
	/// <summary>
	/// Power stone pool: four objects built in Start. MoveObject returns an object here when its
	/// Ballon has IsPower set.
	/// </summary>
	public List<GameObject> PowerStoneFreeList = new List<GameObject>();
	public List<GameObject> PowerStoneUseList = new List<GameObject>();
	public Transform Baloonparent;
	int BallonCounter =0;
	/// <summary>
	/// Number of spawns the current StartLevelN loop makes. LevelGenration sets it. It stays 0 in
	/// timed mode, where TimingLevel spawns without a limit.
	/// </summary>
	int LevelBallonLimit=0;
	/// <summary>
	/// Each spawn point is paired with the EndPoint of the same number. A balloon placed at
	/// SpwanPoint2 always flies to EndPoint2.
	/// </summary>
	public Transform SpwanPoint1;
	public Transform SpwanPoint2;
	public Transform EndPoint1;
	public Transform EndPoint2;

	public Transform SpwanPoint3;
	public Transform EndPoint3;
	/// <summary>
	/// Holds only the most recent spawn. Each spawner passes it to MoveObject as an argument, so
	/// every flight coroutine keeps its own reference even after this field is overwritten by the
	/// next spawn.
	/// </summary>
	GameObject spawnedBalloon =null;
    public GameObject[] Themes;
	/// <summary>
	/// Seconds elapsed in timed mode. TimerClock adds one per second and ends the round when it
	/// reaches 60.
	/// </summary>
	public int Clocktime;
	public TextMesh TimerText;
    public TextMesh CyrstalCounter;
    public GameObject TimerObject;
    public Texture2D[] ParticalTexture;
    public ParticleSystem BallonParticle;
    public ParticleSystem BombParticle;

    /// <summary>
    /// Delay in seconds between two spawns in the StartLevelN loops. LevelGenration overrides it
    /// per level; for example, 1.7 for level 1 gives 30 spawns over about 51 seconds.
    /// </summary>
    public float LevelSpeed = 1.5f;

    /// <summary>
    /// Static, so it keeps its value across scene loads until Start resets it. Every path that
    /// calls CheckLevelCompletion checks it and sets it first, so the results run once per level
    /// even if the timer and a spawn loop both finish.
    /// </summary>
    public static bool IsLevelCompleted =false;
    public FramesAnimation1 Waves;

    /// <summary>
    /// Running total across sessions. Start loads it from PlayerPrefs, and SaveScore adds to it and
    /// writes it back.
    /// </summary>
    public int TotalPoints;

    public int TotalCrystal;

    public TextMesh PowerStoneText;

    public GameObject NextButton;

    public TextMesh BalllonCountertx1;
    public TextMesh BalllonCountertx2;
    public TextMesh StoneCounterTx1;
    public TextMesh StoneCounterTx2;
    public int heavyBalloonCounter = 0;
    public bool turn = true;
    /// <summary>
    /// Registers the singleton in Awake, which runs before any Start. That way other objects can
    /// use Instance from their own Start.
    /// </summary>
    void Awake(){
		Instance = this;
	}
	
	// Use this for initialization
	IEnumerator  Start () {

        // The power stone count lives only in PlayerPrefs. The button's collider is turned off
        // when the count is zero, so it cannot be pressed, and HitPowerStone disables it the same
        // way when the count reaches zero.
        int PowerStones = PlayerPrefs.GetInt("PowerStones",0);
        PowerStoneCounterTex.text = PowerStones.ToString();

        if(PowerStones ==0)
        {
            PowerStoneButton.GetComponent<Collider>().enabled = false;
        }
        else
        {
            PowerStoneButton.GetComponent<Collider>().enabled = true;
        }

        // Cleared on every level load because the static field would otherwise still hold true
        // from the previous level and block the completion check.
        IsLevelCompleted = false;

        Score = 0;
       
        // The totals are only read when the key exists. On a first run they keep the values the
        // fields already hold.
        if(PlayerPrefs.HasKey("TotalPoints"))
        {
            TotalPoints= PlayerPrefs.GetInt("TotalPoints",0);
        }

        if(PlayerPrefs.HasKey("TotalCrystal"))
        {
            TotalCrystal = PlayerPrefs.GetInt("TotalCrystal",0);
        }

        Debug.Log("Start Score..."+TotalPoints + "Start Crystal.." + TotalCrystal);
        CyrstalCounter.text = TotalCrystal.ToString();

        // ThemeManager.CurrentTheme indexes Themes directly, so it must be a valid index into the
        // array. Theme 3 also starts the wave animation.
        Themes[ThemeManager.CurrentTheme].SetActive(true);

        if (ThemeManager.CurrentTheme == 3)
        {
            Waves.StartAnimation();
        }

        // The clock face is shown only in timed mode (level -1), where TimerClock drives its
        // minute hand.
        if (LevelScreen.LevelNo == -1)
        {

            Clock.SetActive(true);
        }
        else
        {
            Clock.SetActive(false);
        }
	// Builds 32 pooled objects, one for each pair of the four prefabs and eight textures. Texture
	// index 7 becomes a bomb, giving 4 bombs and 28 ordinary balloons.
	for(int k =0;k<4;k++){

			for(int i=0;i<8;i++){
				GameObject tampballon =GameObject.Instantiate(BaloonPrefab[k]);
				tampballon.GetComponent<Renderer>().material.mainTexture = TexBaloon[i];
				// Keeps the sprite's aspect ratio by deriving the x scale from the texture and the
				// prefab's y scale. For example, a 256x512 texture on a y scale of 1 gives x =
				// (256/512)*1 = 0.5.
				Vector2 size  	= new Vector2 (TexBaloon[i].width, TexBaloon[i].height);
				Vector3 _scale 	= tampballon.transform.localScale;
				_scale.x 	= (size.x/size.y)*_scale.y;
				tampballon.transform.localScale = _scale;
				// Only the last texture slot produces bombs. Changing TexBaloon's length or order
				// changes which balloons explode.
				if(i==7){
					BombFreeList.Add(tampballon);
				}else{
					FreeList.Add(tampballon);
				}

				tampballon.transform.parent= Baloonparent;
				tampballon.SetActive(false);
				// Parked inactive below the parent until a spawner activates the object and moves
				// it to a spawn point.
				tampballon.transform.localPosition =new Vector3(0,-10,0);

                // Each pooled object gets its own particle child, reached through Ballon.Ps. Bombs
                // use BombParticle; the others use BallonParticle tinted with the ParticalTexture
                // entry of the same index.
                if (i == 7)
                {
                    ParticleSystem tempparticle_1 = GameObject.Instantiate(BombParticle);
                    tampballon.GetComponent<Ballon>().Ps = tempparticle_1;
                    tempparticle_1.transform.parent = tampballon.transform;
                    tempparticle_1.transform.localPosition = Vector3.zero;
                    // Scheduled once per bomb, so HideBomb runs four times, each 1.2 s after
                    // pooling.
                    Invoke("HideBomb", 1.2f);
                }
                else
                {
                    ParticleSystem tempparticle = GameObject.Instantiate(BallonParticle);
                    tampballon.GetComponent<Ballon>().Ps = tempparticle;
                    tempparticle.gameObject.GetComponent<Renderer>().material.mainTexture = ParticalTexture[i];
                    tempparticle.transform.parent = tampballon.transform;
                    tempparticle.transform.localPosition = Vector3.zero;
                }
				
			}
	}

        // Four power balloons share prefab 0 and the PowerBallon texture. Their particles use
        // ParticalTexture[0].
        for (int i = 0; i < 4; i++)
        {
            GameObject tampballon = GameObject.Instantiate(BaloonPrefab[0]);
            tampballon.GetComponent<Renderer>().material.mainTexture = PowerBallon;
            Vector2 size = new Vector2(PowerBallon.width, PowerBallon.height);
            Vector3 _scale = tampballon.transform.localScale;
            _scale.x = (size.x / size.y) * _scale.y;
            tampballon.transform.localScale = _scale;
            PowerBallonFreeList.Add(tampballon);

            tampballon.transform.parent = Baloonparent;
            tampballon.SetActive(false);
            tampballon.transform.localPosition = new Vector3(0, -10, 0);
            ParticleSystem tempparticle = GameObject.Instantiate(BallonParticle);
            tampballon.GetComponent<Ballon>().Ps = tempparticle;
            tempparticle.gameObject.GetComponent<Renderer>().material.mainTexture = ParticalTexture[0];
            tempparticle.transform.parent = tampballon.transform;
            tempparticle.transform.localPosition = Vector3.zero;
        }

        // Four power stones share prefab 3 and the PowerStoneTex texture, with the same particle
        // setup as the power balloons.
        for (int i = 0; i < 4; i++)
        {
            GameObject tampballon = GameObject.Instantiate(BaloonPrefab[3]);
            tampballon.GetComponent<Renderer>().material.mainTexture = PowerStoneTex;
            Vector2 size = new Vector2(PowerStoneTex.width, PowerStoneTex.height);
            Vector3 _scale = tampballon.transform.localScale;
            _scale.x = (size.x / size.y) * _scale.y;
            tampballon.transform.localScale = _scale;
            PowerStoneFreeList.Add(tampballon);

            tampballon.transform.parent = Baloonparent;
            tampballon.SetActive(false);
            tampballon.transform.localPosition = new Vector3(0, -10, 0);
            ParticleSystem tempparticle = GameObject.Instantiate(BallonParticle);
            tampballon.GetComponent<Ballon>().Ps = tempparticle;
            tempparticle.gameObject.GetComponent<Renderer>().material.mainTexture = ParticalTexture[0];
            tempparticle.transform.parent = tampballon.transform;
            tempparticle.transform.localPosition = Vector3.zero;
        }

        // Gives the scene a one-second pause after pooling before the level begins spawning.
        yield return new WaitForSeconds(1f);



        LevelGenration(LevelScreen.LevelNo);
        Debug.Log("Level no : " + LevelScreen.LevelNo);
    }

    /// <summary>
    /// Deactivates the object held in BombParticle, the source Start clones for each bomb. The
    /// clones attached to bombs are separate objects and are not changed here.
    /// </summary>
    void HideBomb()
    {
        BombParticle.gameObject.SetActive(false);
    }
	/// <summary>
	/// Timed-mode clock: ticks once per second, updates TimerText, and turns the clock's minute
	/// hand by degreesInMinute per elapsed second.
	/// </summary>
	IEnumerator TimerClock(){
		while(true)
        {

			Clocktime+=1;
			TimerText.text = Clocktime.ToString();
			// At 60 seconds it stops both timed-mode coroutines by name. If no other path has
			// finished the level, it flags completion and shows results 1.5 s later via
			// Latelevelcompscreen.
			if (Clocktime == 60)
            {
                StopCoroutine("TimerClock");
                StopCoroutine("TimingLevel");
                if (!IsLevelCompleted)
                {
                    IsLevelCompleted = true;
                    Invoke("Latelevelcompscreen", 1.5f);
                }
			}


            Debug.Log(ClockManager.instance.minuteTransform.localRotation.z);
            // The angle is negated so the hand turns clockwise about z. The hand is set from
            // Clocktime rather than rotated step by step, so it always matches the counter.
            ClockManager.instance.minuteTransform.localRotation = Quaternion.Euler(0f, 0f, ClockManager.instance.degreesInMinute * -Clocktime);
           

            yield return new WaitForSeconds(1f);


		}
	}

    /// <summary>
    /// Invoke target: Invoke can only call a method by name, so this wraps the completion check.
    /// </summary>
    void Latelevelcompscreen()
    {
        Instance.CheckLevelCompletion();
        
    }

   
	 /// <summary>
	 /// Configures and starts a level from its number. It works with -1 (timed) and 1 to 6; any
	 /// other value starts no spawner. Each numbered level sets the balloon count, the sling's
	 /// stone limit, both stone counter texts and the spawn interval before starting its coroutine.
	 /// </summary>
	 public void LevelGenration(int lno)
	{
		// Timed mode has no spawn limit. It gives the sling 400 stones, runs TimerClock and
		// TimingLevel together, and hides the balloon and stone counters that only the numbered
		// levels use.
		if (lno == -1) {
                SlingDrag.Instance.StoneLimit = 400;
                Debug.Log ("Timer Level Start");
				StartCoroutine("TimerClock");
				StartCoroutine ("TimingLevel");
                BalllonCountertx1.gameObject.SetActive(false);
                StoneCounterTx1.gameObject.SetActive(false);
		} else {
                BalllonCountertx1.gameObject.SetActive(true);
                StoneCounterTx1.gameObject.SetActive(true);
            }
		// Per-level settings. The balloon limit and stone limit are always equal, so the player
		// has one stone per balloon; for example, level 5 has 50 of each with 1.2 s between
		// spawns.
		if (lno == 1) {
			LevelBallonLimit = 30;
                SlingDrag.Instance.StoneLimit =30;
                StoneCounterTx1.text = "30";
                StoneCounterTx2.text = "30";


                LevelSpeed = 1.7f;
            StartCoroutine (StartLevel1());



		}else if (lno == 2) {
			LevelBallonLimit = 45;
                SlingDrag.Instance.StoneLimit = 45;
                StoneCounterTx1.text = "45";
                StoneCounterTx2.text = "45";

                LevelSpeed = 1.5f;
            StartCoroutine (StartLevel2());


		}else if (lno == 3) {
			LevelBallonLimit = 30;
                SlingDrag.Instance.StoneLimit = 30;
                StoneCounterTx1.text = "30";
                StoneCounterTx2.text = "30";

                LevelSpeed = 2f;
            StartCoroutine (StartLevel3());


		}else if (lno == 4) {
			LevelBallonLimit = 45;
                SlingDrag.Instance.StoneLimit = 45;
                StoneCounterTx1.text = "45";
                StoneCounterTx2.text = "45";

                LevelSpeed = 1.25f;
            StartCoroutine (StartLevel4());



		}else if (lno == 5) {
			LevelBallonLimit = 50;
                SlingDrag.Instance.StoneLimit = 50;
                StoneCounterTx1.text = "50";
                StoneCounterTx2.text = "50";

                LevelSpeed = 1.2f;
            StartCoroutine (StartLevel5());

		}else if (lno == 6) {
			LevelBallonLimit = 45;
                SlingDrag.Instance.StoneLimit = 45;
                StoneCounterTx1.text = "45";
                StoneCounterTx2.text = "45";

                LevelSpeed = 1.1f;
            StartCoroutine (StartLevel6());

		}
	}


	

    /// <summary>
    /// Endless spawner for timed mode: one ordinary balloon worth 10 points every 1.2 s until
    /// TimerClock stops it by name at 60 seconds.
    /// </summary>
    IEnumerator TimingLevel()
    {
        while (true)
        {
            // Takes a random pooled balloon and moves it from FreeList to UseList, then activates
            // it.
            int randomIndex = Random.Range(0, FreeList.Count - 1);
            spawnedBalloon = FreeList[randomIndex];
            FreeList.RemoveAt(randomIndex);
            UseList.Add(spawnedBalloon);
            spawnedBalloon.SetActive(true);
            spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            // Integer Random.Range excludes its upper bound, so this picks lane 0, 1 or 2 with
            // equal chance. The float Random.Range below includes both ends, giving a flight time
            // of 3 to 5 seconds.
            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
            }
            // Renderer and collider are switched on at every spawn, whatever state the reused
            // object was left in, so it is visible and can be hit again.
            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            // Fixed interval, independent of LevelSpeed, so a 60-second round spawns about 50
            // balloons.
            yield return new WaitForSeconds(1.2f);
            
        }

    }

    /// <summary>
    /// Level 1: LevelBallonLimit ordinary balloons, one every LevelSpeed seconds, then a 5 s pause
    /// for the last ones to finish flying before the results are shown.
    /// </summary>
    IEnumerator StartLevel1()
    {
        for (int i = 0; i < LevelBallonLimit; i++)
        {
            // Shows balloons still to come, including the one being spawned now. With a limit of
            // 30 it reads 30 on the first spawn and 1 on the last, then is set to 0 after the
            // loop.
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            int randomIndex = Random.Range(0, FreeList.Count - 1);
            spawnedBalloon = FreeList[randomIndex];
            FreeList.RemoveAt(randomIndex);
            UseList.Add(spawnedBalloon);
            spawnedBalloon.SetActive(true);
            spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
            }
            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            // LevelSpeed is read on every iteration, so changing it during the level changes the
            // pace at once.
            yield return new WaitForSeconds(LevelSpeed);
        }
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        Debug.Log("Level Complate");
        // The wait lets balloons still in the air be hit before HitCounter is read. If the timer
        // or another path already finished the level, the check is skipped.
        yield return new WaitForSeconds(5);
        if (!IsLevelCompleted)
        {
            IsLevelCompleted = true;
            Instance.CheckLevelCompletion();
        }
    }



	/// <summary>
	/// Level 2: like level 1, but every 13th spawn is a power balloon worth 50 points. With 45
	/// spawns that is i = 13, 26 and 39.
	/// </summary>
	IEnumerator StartLevel2()
	{
		for(int i =0; i<LevelBallonLimit;i++)
        {
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            // The i != 0 test is needed because 0 % 13 == 0, which would otherwise make the first
            // spawn special.
            if (i % 13 == 0 && i != 0)
            {

                int randomIndex = Random.Range(0, PowerBallonFreeList.Count - 1);
                spawnedBalloon = PowerBallonFreeList[randomIndex];
                PowerBallonFreeList.RemoveAt(randomIndex);
                PowerBallonUseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 50;
                spawnedBalloon.GetComponent<Ballon>().IsPowerBallon = true;
            }
            else
            {
                int randomIndex = Random.Range(0, FreeList.Count - 1);
                spawnedBalloon = FreeList[randomIndex];
                FreeList.RemoveAt(randomIndex);
                UseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            }


            int spwanpoint =Random.Range(0, 3);
                if (spwanpoint == 0)
                {
                    spawnedBalloon.transform.position = SpwanPoint1.position;
                    StartCoroutine(MoveObject(spawnedBalloon,EndPoint1.transform.position,Random.Range(3.0f,5.0f)));
                }
                else if (spwanpoint == 1)
                {
                    spawnedBalloon.transform.position = SpwanPoint2.position;
                    StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
                }
                else if (spwanpoint == 2)
                {
                    spawnedBalloon.transform.position = SpwanPoint3.position;
                    StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
                }
            
			spawnedBalloon.GetComponent<Renderer> ().enabled = true;
			spawnedBalloon.GetComponent<BoxCollider2D> ().enabled = true;
            yield return  new WaitForSeconds(LevelSpeed);



		}
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        Debug.Log("Level Complate");
		yield return new WaitForSeconds(5);
		if (!IsLevelCompleted)
        {		
			IsLevelCompleted = true;
			Instance.CheckLevelCompletion ();
		}





	}


    /// <summary>
    /// Level 3: 30 spawns. A helicopter starts on the 19th spawn (i == 18), and every 7th spawn is
    /// special: bombs at i = 7 and 21, power balloons at i = 14 and 28. Results follow after a 6 s
    /// wait.
    /// </summary>
    IEnumerator StartLevel3()
    {

        for (int i = 0; i < LevelBallonLimit; i++)
        {
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            // Arguments are passed through to HelicopterAnimation unchanged: 5f and 2.
            if (i == 18)
            {
                HelicopterAnimation.Instance.StartHelicopter(5f,2);
            }

            // Multiples of 14 are tested first, so they become power balloons. The other multiples
            // of 7 become bombs with 0 points, flagged IsBomb so MoveObject returns them to the
            // bomb pool.
            if (i % 7 == 0 && i != 0)
            {
                if (i % 14 == 0)
                {
                    int randomIndex = Random.Range(0, PowerBallonFreeList.Count - 1);
                    spawnedBalloon = PowerBallonFreeList[randomIndex];
                    PowerBallonFreeList.RemoveAt(randomIndex);
                    PowerBallonUseList.Add(spawnedBalloon);
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 50;
                    spawnedBalloon.GetComponent<Ballon>().IsPowerBallon = true;
                }
                else
                {

                    int randomIndex = Random.Range(0, BombFreeList.Count - 1);
                    spawnedBalloon = BombFreeList[randomIndex];
                    BombFreeList.RemoveAt(randomIndex);
                    BombUseList.Add(spawnedBalloon);
                    spawnedBalloon.GetComponent<Ballon>().IsBomb = true;
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 0;
                }
            }
            else
            {
                int randomIndex = Random.Range(0, FreeList.Count - 1);
                spawnedBalloon = FreeList[randomIndex];
                FreeList.RemoveAt(randomIndex);
                UseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            }

            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
            }

            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            yield return new WaitForSeconds(LevelSpeed);

        }
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        yield return new WaitForSeconds(6f);
        Debug.Log("Level Complate");
        if (!IsLevelCompleted)
        {
            IsLevelCompleted = true;
            Instance.CheckLevelCompletion();
        }
    }

    /// <summary>
    /// Level 4: 45 spawns with a helicopter at i == 18. Every 6th spawn is special, and the rest
    /// are ordinary balloons worth 10.
    /// </summary>
    IEnumerator StartLevel4()
    {

        for (int i = 0; i < LevelBallonLimit; i++)
        {
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            if (i == 18)
            {
                HelicopterAnimation.Instance.StartHelicopter(5f, 2);
            }



            // Tracing the branches for i < 45: power balloons at 6, 18, 30 and 36 (36 is a
            // multiple of 18), and bombs at 12, 24 and 42. Every multiple of 6 in range lands in
            // one of the two branches.
            if (i % 6 == 0 && i != 0)
            {
                if(i == 6 || i % 18 == 0 || i % 30 == 0)
                {
                    int randomIndex = Random.Range(0, PowerBallonFreeList.Count - 1);
                    spawnedBalloon = PowerBallonFreeList[randomIndex];
                    PowerBallonFreeList.RemoveAt(randomIndex);
                    PowerBallonUseList.Add(spawnedBalloon);
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 50;
                    spawnedBalloon.GetComponent<Ballon>().IsPowerBallon = true;
                }
                else if (i % 12 == 0 || i % 24 == 0 || i % 36 == 0 || i % 42 == 0)
                {
                    int randomIndex = Random.Range(0, BombFreeList.Count - 1);

                    spawnedBalloon = BombFreeList[randomIndex];
                    BombFreeList.RemoveAt(randomIndex);
                    BombUseList.Add(spawnedBalloon);
                    spawnedBalloon.GetComponent<Ballon>().IsBomb = true;
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 0;
                }       
                
            }
            else
            {
                int randomIndex = Random.Range(0, FreeList.Count - 1);
                spawnedBalloon = FreeList[randomIndex];
                FreeList.RemoveAt(randomIndex);
                UseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            }



            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
            }

            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            yield return new WaitForSeconds(LevelSpeed);

        }
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        yield return new WaitForSeconds(6f);
        Debug.Log("Level Complate");
        if (!IsLevelCompleted)
        {
            IsLevelCompleted = true;
            Instance.CheckLevelCompletion();
        }

    }


    /// <summary>
    /// Level 5: 50 spawns with a helicopter at i == 15. Multiples of 9 and 7 are special, and the
    /// rest are ordinary.
    /// </summary>
    IEnumerator StartLevel5()
    {

        for (int i = 0; i < LevelBallonLimit; i++)
        {
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            if (i == 15)
            {
                HelicopterAnimation.Instance.StartHelicopter(5f, 2);
            }



            // Multiples of 9 are checked first: power balloons at 9, 18, 27, 36 and 45. The
            // remaining multiples of 7 are bombs: 7, 14, 21, 28, 35, 42 and 49. No value under 50
            // is a multiple of both.
            if((i % 7 == 0 || i % 9==0) && i !=0)
            {
                if (i % 9 == 0 || i % 18 == 0 || i % 27 == 0 || i % 36 == 0 || i % 45 == 0)
                {
                    int randomIndex = Random.Range(0, PowerBallonFreeList.Count - 1);
                    spawnedBalloon = PowerBallonFreeList[randomIndex];
                    PowerBallonFreeList.RemoveAt(randomIndex);
                    PowerBallonUseList.Add(spawnedBalloon);
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 50;
                    spawnedBalloon.GetComponent<Ballon>().IsPowerBallon = true;
                }
                else if (i % 7 == 0 || i % 14 == 0 || i % 21 == 0 || i % 28 == 0 || i % 35 == 0)
                {
                    int randomIndex = Random.Range(0, BombFreeList.Count - 1);
                    spawnedBalloon = BombFreeList[randomIndex];
                    BombFreeList.RemoveAt(randomIndex);
                    BombUseList.Add(spawnedBalloon);
                    spawnedBalloon.GetComponent<Ballon>().IsBomb = true;
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 0;
                }




            }
            else
            {
                int randomIndex = Random.Range(0, FreeList.Count - 1);
                spawnedBalloon = FreeList[randomIndex];
                FreeList.RemoveAt(randomIndex);

                UseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            }


            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(3.0f, 5.0f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(3.0f, 5.0f)));
            }

            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            yield return new WaitForSeconds(LevelSpeed);

        }
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        yield return new WaitForSeconds(6f);

        Debug.Log("Level Complate");
        if (!IsLevelCompleted)
        {
            IsLevelCompleted = true;
            Instance.CheckLevelCompletion();
        }

    }

    /// <summary>
    /// Level 6: 45 spawns using the same every-6th schedule as level 4, with power balloons at 6,
    /// 18, 30 and 36 and bombs at 12, 24 and 42, but no helicopter and faster flights.
    /// </summary>
    IEnumerator StartLevel6()
    {

        for (int i = 0; i < LevelBallonLimit; i++)
        {
            BalllonCountertx1.text = (LevelBallonLimit - i).ToString();
            BalllonCountertx2.text = (LevelBallonLimit - i).ToString();
            if (i % 6 == 0 && i != 0)
            {

                if (i == 6 || i % 18 == 0 || i % 30 == 0)
                {
                    int randomIndex = Random.Range(0, PowerBallonFreeList.Count - 1);
                    spawnedBalloon = PowerBallonFreeList[randomIndex];
                    PowerBallonFreeList.RemoveAt(randomIndex);
                    PowerBallonUseList.Add(spawnedBalloon);
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 50;
                    spawnedBalloon.GetComponent<Ballon>().IsPowerBallon = true;
                }
                else if (i % 12 == 0 || i % 24 == 0 || i % 36 == 0 || i % 42 == 0)
                {
                    int randomIndex = Random.Range(0, BombFreeList.Count - 1);

                    spawnedBalloon = BombFreeList[randomIndex];
                    BombFreeList.RemoveAt(randomIndex);
                    BombUseList.Add(spawnedBalloon);
                    spawnedBalloon.GetComponent<Ballon>().IsBomb = true;
                    spawnedBalloon.SetActive(true);
                    spawnedBalloon.GetComponent<Ballon>().MyPoint = 0;
                }

            }
            else
            {
                int randomIndex = Random.Range(0, FreeList.Count - 1);
                spawnedBalloon = FreeList[randomIndex];
                FreeList.RemoveAt(randomIndex);

                UseList.Add(spawnedBalloon);
                spawnedBalloon.SetActive(true);
                spawnedBalloon.GetComponent<Ballon>().MyPoint = 10;
            }


           
            int spwanpoint = Random.Range(0, 3);
            if (spwanpoint == 0)
            {
                spawnedBalloon.transform.position = SpwanPoint1.position;
                // Flight time here is 2.5 to 4.5 seconds instead of 3 to 5, so balloons cross the
                // screen faster than in the other levels.
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint1.transform.position, Random.Range(2.5f, 4.5f)));
            }
            else if (spwanpoint == 1)
            {
                spawnedBalloon.transform.position = SpwanPoint2.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint2.transform.position, Random.Range(2.5f, 4.5f)));
            }
            else if (spwanpoint == 2)
            {
                spawnedBalloon.transform.position = SpwanPoint3.position;
                StartCoroutine(MoveObject(spawnedBalloon, EndPoint3.transform.position, Random.Range(2.5f, 4.5f)));
            }

            spawnedBalloon.GetComponent<Renderer>().enabled = true;
            spawnedBalloon.GetComponent<BoxCollider2D>().enabled = true;
            yield return new WaitForSeconds(LevelSpeed);

        }
        BalllonCountertx1.text = "0";
        BalllonCountertx2.text = "0";
        yield return new WaitForSeconds(6f);

        Debug.Log("Level Complate");
        if (!IsLevelCompleted)
        {
            IsLevelCompleted = true;
            Instance.CheckLevelCompletion();
        }

    }


    /// <summary>
    /// Flies a pooled object from its current position to EndPos in a straight line over duration
    /// seconds, then returns it to the pool its Ballon flags point to.
    /// </summary>
    IEnumerator MoveObject(GameObject balloon, Vector3 EndPos, float duration,bool IsBomb =false)
    {
        float speed = 1 / duration;
        float i = 0.0f;
        Vector3 StartPos = balloon.transform.position;
        while (i < 1.0f)
        {
            // Progress advances by the fraction of the flight that passed this frame. With
            // duration 4, speed is 0.25 per second, so i reaches 1 after about 4 seconds.
            // Vector3.Lerp clamps its t to 1, so the last frame lands exactly on EndPos.
            i += Time.deltaTime * speed;
            balloon.transform.position = Vector3.Lerp(StartPos, EndPos, i);
            yield return null;


        }
		// The pool is chosen by flag in the order IsBomb, IsPowerBallon, IsPower, then ordinary.
		// An object with none of these flags goes back to FreeList and is deactivated, whichever
		// branch spawned it.
		if (balloon.GetComponent<Ballon> ().IsBomb) {
			BombUseList.Remove (balloon);
			BombFreeList.Add (balloon);
			balloon.SetActive (false);
		} else if (balloon.GetComponent<Ballon> ().IsPowerBallon) {
			PowerBallonUseList.Remove (balloon);
			PowerBallonFreeList.Add (balloon);
			balloon.SetActive (false);

		} else if (balloon.GetComponent<Ballon> ().IsPower) {
			PowerStoneUseList.Remove (balloon);
			PowerStoneFreeList.Add (balloon);
			balloon.SetActive (false);

		} else {
        UseList.Remove(balloon);
		FreeList.Add(balloon);

        balloon.SetActive(false);
		}
    }




    public int Score;
    public int HitCounter = 0;
    public int CrystalCounter = 0;
    public TextMesh tx;
    /// <summary>
    /// Adds the points to Score and shows it in tx. The star rating uses HitCounter, not Score,
    /// while Score is what SaveScore adds to the saved total.
    /// </summary>
    public void PointCounter(int Points)
    {
        Score += Points;
        tx.text = Score.ToString();

        // Counts calls, not points, so any hit reported with 0 points still raises it by one.
        HitCounter += 1;

    }

    /// <summary>
    /// Grades the finished level from HitCounter. It shows the fail popup for 0 or 1 star and the
    /// completion popup for 2 or 3. Every grade above 0 saves Score and a crystal count equal to
    /// the stars, and for levels 1 to 6 two or more stars set PlayerPrefs key l(n+1) to 1.
    /// </summary>
    public void CheckLevelCompletion ()
	{
		// The Next button is hidden in timed mode and on level 6, the last of the numbered levels.
		if (LevelScreen.LevelNo == -1 || LevelScreen.LevelNo ==6) {
            NextButton.SetActive(false);
        }
		// Timed mode: 10 or fewer hits gives 0 stars, 11 to 20 gives 1, 21 to 35 gives 2, and more
		// gives 3. No unlock key is written for this mode.
		if (LevelScreen.LevelNo == -1) {
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter <= 10) {
				LevelController.Instance.ShowLevelFailPopup(true);
				StarSystem.Instance.ShowStar (0);
                SoundManager.Instance.PlayLevelFailed();
            } else if (HitCounter >= 11 && HitCounter <= 20) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);

			} else if (HitCounter >= 21 && HitCounter <= 35) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                
				
			} else if (HitCounter >= 35 ) {
				// A count of exactly 35 is caught by the previous branch, so this branch awards 3
				// stars from 36 hits upward.
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
            }
            
        } else if (LevelScreen.LevelNo == 1) {
			// Level 1 grades out of 30 balloons: under 10 hits gives 0 stars, 10 to 20 gives 1, 21
			// to 25 gives 2, and 26 or more gives 3.
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter <10) {
				LevelController.Instance.ShowLevelFailPopup(true);
				StarSystem.Instance.ShowStar (0);
			} else if (HitCounter >= 10 && HitCounter <= 20) {
				LevelController.Instance.ShowLevelFailPopup(true);
				StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);

            } else if (HitCounter >= 21 && HitCounter <= 25) {
				Debug.Log ("Call Here Level Unlock");
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                // Writes the unlock flag for level 2. Both passing grades write it, so a 2-star
                // result is enough.
                PlayerPrefs.SetInt ("l2", 1);
				 
			} else if (HitCounter >= 26 ) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt ("l2", 1);
			}

		} else if (LevelScreen.LevelNo == 2) {
			// Level 2 grades out of 45: under 16 hits gives 0 stars, 16 to 30 gives 1, 31 to 40
			// gives 2 and unlocks l3, and 41 or more gives 3.
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter < 16) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (0);
			} else if (HitCounter >= 16 && HitCounter <= 30) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);

            } else if (HitCounter >= 31 && HitCounter <= 40) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                PlayerPrefs.SetInt ("l3", 1);
				 
			} else if (HitCounter >= 41 ) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt ("l3", 1);
			}
		}else if (LevelScreen.LevelNo == 3) {
			// Level 3 uses the same thresholds as level 1, since both spawn 30 balloons. Passing
			// writes l4.
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter <10) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (0);
			} else if (HitCounter >= 10 && HitCounter <= 20) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);
            } else if (HitCounter >= 21 && HitCounter <= 25) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                PlayerPrefs.SetInt ("l4", 1);
				 
			} else if (HitCounter >= 26) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt ("l4", 1);
			}
		}else if (LevelScreen.LevelNo == 4) {
			// Level 4 uses the same thresholds as level 2, since both spawn 45 balloons. Passing
			// writes l5.
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter < 16) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (0);
			} else if (HitCounter >= 16 && HitCounter <= 30) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);
            } else if (HitCounter >= 31 && HitCounter <= 40) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                PlayerPrefs.SetInt ("l5", 1);
				 
			} else if (HitCounter >= 41 ) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt ("l5", 1);
			}
		}else if (LevelScreen.LevelNo == 5) {
			// Level 5 grades out of 50: 17 or fewer hits gives 0 stars, 18 to 35 gives 1, 36 to 45
			// gives 2, and 46 or more gives 3. Passing writes l6.
			Debug.Log ("countrt : "+HitCounter);
			if (HitCounter <= 17) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (0);
			} else if (HitCounter >= 18 && HitCounter <= 35) {
				LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar (1);
                SaveScore(Score);
                SaveCrystal(1);
            } else if (HitCounter >= 36 && HitCounter <= 45) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                PlayerPrefs.SetInt ("l6", 1);
				 
			} else if (HitCounter >= 46) {
				LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt ("l6", 1);

			}
        }else if (LevelScreen.LevelNo == 6) {
            // Level 6: 15 or fewer hits gives 0 stars, 16 to 30 gives 1, 31 to 40 gives 2, and 41
            // or more gives 3. Passing writes l7.
            Debug.Log("countrt : " + HitCounter);
            if (HitCounter <= 15)
            {
                LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar(0);
            }
            else if (HitCounter >= 16 && HitCounter <= 30)
            {
                LevelController.Instance.ShowLevelFailPopup(true);
                SoundManager.Instance.PlayLevelFailed();
                StarSystem.Instance.ShowStar(1);
                SaveScore(Score);
                SaveCrystal(1);
            }
            else if (HitCounter >= 31 && HitCounter <= 40)
            {
                LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(2);
                SaveScore(Score);
                SaveCrystal(2);
                PlayerPrefs.SetInt("l7", 1);

            }
            else if (HitCounter >= 41)
            {
                LevelController.Instance.ShowLevelCompletionPopup(true);
                SoundManager.Instance.PlayLevelComplete();
                StarSystem.Instance.ShowStar(3);
                SaveScore(Score);
                SaveCrystal(3);
                PlayerPrefs.SetInt("l7", 1);
            }

        }


        // Flushes the unlock key, which has no save of its own. SaveScore and SaveCrystal already
        // save their totals.
        PlayerPrefs.Save();
	}


    /// <summary>
    /// Adds one level's score to the running total loaded in Start and writes it to PlayerPrefs at
    /// once. Called once per graded level, so a level adds its Score a single time.
    /// </summary>
    public void SaveScore(int _score)
    {
        TotalPoints = TotalPoints + _score;
         Debug.Log("Save Score" + TotalPoints);
        PlayerPrefs.SetInt("TotalPoints", TotalPoints);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Adds the star count as crystals, for example 3 for a 3-star level, to the total and writes
    /// it to PlayerPrefs at once.
    /// </summary>
    public void SaveCrystal(int _crystal)
    {
        TotalCrystal = TotalCrystal + _crystal;
        Debug.Log("Save Crystal" + TotalCrystal);
        PlayerPrefs.SetInt("TotalCrystal", TotalCrystal);
        PlayerPrefs.Save();
    }


    public int PowerStoneCounter;
    public TextMesh PowerStoneCounterTex;
    public GameObject PowerStoneButton;
    /// <summary>
    /// Spends one power stone: tells the sling the next shot is a power stone, decrements the
    /// stored count, saves it and refreshes the label.
    /// </summary>
    public void HitPowerStone()
    {
        // Only a flag is set here. The effect on balloons runs later through PowerStoneEffect.
        SlingDrag.Instance.IsPowerStone = true;
        SoundManager.Instance.PlayTapSound();  
        int PowerStones = PlayerPrefs.GetInt("PowerStones",0);
        // The count is read fresh from PlayerPrefs rather than from PowerStoneCounter, so the
        // saved value and the label stay in step.
        PowerStones--;        
        PlayerPrefs.SetInt("PowerStones",PowerStones);
        PlayerPrefs.Save();

        PowerStoneCounterTex.text = PowerStones.ToString();

        // Disables the button when the count reaches zero, matching the check in Start.
        if(PowerStones ==0)
        {
            PowerStoneButton.GetComponent<Collider>().enabled = false;
        }
    }


    /// <summary>
    /// Calls PowerEffect on every Ballon that FindObjectsOfType returns, which by default means
    /// only active ones, so parked pool objects are skipped.
    /// </summary>
    public void PowerStoneEffect()
    {
        foreach(Ballon balloon in FindObjectsOfType<Ballon>())
        {
            balloon.PowerEffect();
        }

    }







}
