/*
 * Builds each scene of the game in code when the host asks for it by build index or name. Register
 * hands the host five builder methods in build order. Each builder makes a camera, then the
 * controller scripts and the objects and fields those scripts read, using small factory helpers
 * for named objects, texts, buttons, textures and frame animations. Buttons are wired to
 * controller methods as they are built, so a host click on a button's name calls that method. Many
 * panels, popups and templates are built inactive, which keeps them hidden and unclickable until a
 * script turns them on.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.BowAndArrow;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes, built in code in build order: only the objects and fields that the
/// scripts read. Art and sound are blank placeholders with names.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The call order sets the build index: Title_Scene is index 0, which Host.Run loads first, and
	/// PlayArea is 4. LoadLevel also looks scene names up among these strings, so a name loaded by
	/// string must match one here exactly.
	/// </summary>
	public static void Register ()
	{
		Host.AddScene ("Title_Scene", Title);
		Host.AddScene ("ThemeSelection", ThemeSelection);
		Host.AddScene ("ModeSelection", ModeSelection);
		Host.AddScene ("LevelSelection", LevelSelection);
		Host.AddScene ("PlayArea", PlayArea);
	}

	/// <summary>
	/// Places the object at world point (x, y, 0), under the parent if one is given. With active
	/// set to false, the object and its subtree are left out of the host's Find, so buttons inside
	/// cannot be clicked until a script activates it.
	/// </summary>
	static GameObject NewObject (string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.position = new Vector3 (x, y, 0);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Texts are always root objects and start as "0", so a counter reads zero until a script
	/// writes to it; the show command prints this text in quotes after the name.
	/// </summary>
	static TextMesh NewText (string name, float x, float y)
	{
		var text = NewObject (name, x, y).AddComponent<TextMesh> ();
		text.text = "0";
		return text;
	}

	/// <summary>
	/// The listener is bound at build time, so each button calls one fixed controller method; the
	/// host's click command invokes it after the mouse messages.
	/// </summary>
	static Button NewButton (string name, System.Action click, float x, float y, GameObject parent = null)
	{
		var button = NewObject (name, x, y, parent).AddComponent<Button> ();
		button.onClick.AddListener (click);
		return button;
	}

	static Texture2D NewTexture (string name, int width = 64, int height = 64) => new Texture2D (width, height) { name = name };

	/// <summary>
	/// Frame textures are numbered from 1: name "wave" with 4 frames gives wave1 to wave4. The
	/// Renderer goes on the same object and is handed to the animation as rendererDelegate.
	/// </summary>
	static FramesAnimation1 NewAnimation (GameObject g, string name, int frames, bool loop)
	{
		var animation = g.AddComponent<FramesAnimation1> ();
		animation.rendererDelegate = g.AddComponent<Renderer> ();
		animation.textureArray = Enumerable.Range (1, frames).Select (i => NewTexture (name + i)).ToArray ();
		animation.doLoopAnimation = loop;
		return animation;
	}

	/// <summary>
	/// Every scene builds its own camera because loading a scene destroys the previous scene's
	/// roots unless they are kept. The MainCamera tag is what Camera.main finds, and the host's
	/// click and drag turn object positions into mouse positions through Camera.main. A z of -10
	/// puts the camera in front of objects at z 0, and orthographic size 5 shows y from -5 to 5.
	/// </summary>
	static void NewCamera ()
	{
		var camera = NewObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ().orthographicSize = 5;
	}

	/// <summary>
	/// Shared by the title scene and the play area. The cloud starts on its own start point at x
	/// -12, beyond the left edge, and is given an end point at x 12 and speed 10; CloudeObj is the
	/// cloud's own object.
	/// </summary>
	static void Decor ()
	{
		NewObject ("Background").AddComponent<Resize> ();
		var cloud = NewObject ("Cloud", -12, 3).AddComponent<CloudAnimation> ();
		cloud.CloudeObj = cloud.gameObject;
		cloud.StartPoint = NewObject ("CloudStart", -12, 3).transform;
		cloud.EndPoint = NewObject ("CloudEnd", 12, 3).transform;
		cloud._Speed = 10;
	}

	/// <summary>
	/// Adds an Image to the button and returns two named sprites through out parameters, so callers
	/// write straight into their SoundOn and SoundOff fields.
	/// </summary>
	static void SoundSprites (Button button, out Sprite on, out Sprite off)
	{
		button.gameObject.AddComponent<Image> ();
		on = new Sprite { name = "SoundOn" };
		off = new Sprite { name = "SoundOff" };
	}

	/// <summary>
	/// Scene index 0. The SoundManager holds five AudioSources on one object, one for each channel
	/// field, plus the named clips.
	/// </summary>
	static void Title ()
	{
		NewCamera ();
		var sound = NewObject ("SoundManager").AddComponent<SoundManager> ();
		AudioSource NewSource () => sound.gameObject.AddComponent<AudioSource> ();
		sound.ADSButtons = NewSource ();
		sound.ADSParticles = NewSource ();
		sound.ADSSling = NewSource ();
		sound.ADSExtra = NewSource ();
		sound.BG = NewSource ();
		sound.ClickSounds = new AudioClip ("click", 0.2f);
		sound.BallonPopSound = new AudioClip ("pop", 0.3f);
		sound.BombPopSound = new AudioClip ("bomb", 1);
		sound.SlingDrag = new AudioClip ("sling", 0.3f);
		sound.LevelFailed = new AudioClip ("level failed", 2);
		sound.LevelComplete = new AudioClip ("level complete", 2);
		sound.CheerUp = new AudioClip ("cheer", 3);

		// Play, Share and Sound are children of the UI_Controller object, so deactivating or
		// destroying that object takes the buttons with it.
		var ui = NewObject ("UI_Controller").AddComponent<UI_Controller> ();
		NewButton ("Play", ui.Action_Game_Play_Button, 0, 0, ui.gameObject);
		NewButton ("Share", ui.Action_Share_Button, -7, -4, ui.gameObject);
		ui.SoundButton = NewButton ("Sound", ui.Sound_On_Off, 7, -4, ui.gameObject);
		SoundSprites (ui.SoundButton, out ui.SoundOn, out ui.SoundOff);

		var shop = NewObject ("ShopScreen").AddComponent<ShopScreen> ();
		shop.Points = NewText ("Points", -6, 4.5f);
		shop.Crystals = NewText ("Crystals", 6, 4.5f);
		shop.ShopButton = NewButton ("Shop", shop.ShopScreenOpen, 0, -2, shop.gameObject);
		// The shop panel and the exit popup are built inactive, so BuyTheme2, CloseShop, ExitYes
		// and the other buttons inside them cannot be clicked until a script activates them.
		var panel = shop.ShopScreenObject = NewObject ("ShopPanel", 0, 0, shop.gameObject, false);
		shop.PowerStoneButton = NewButton ("BuyPowerStone", shop.PowerStonePurchase, -4, 1, panel);
		shop.OneminBuyButton = NewButton ("BuyOneMinute", shop.OneMinuteUnlock, -2, 1, panel);
		shop.Theme2BuyButton = NewButton ("BuyTheme2", shop.Theme2Unlock, 0, 1, panel);
		shop.Theme3BuyButton = NewButton ("BuyTheme3", shop.Theme3Unlock, 2, 1, panel);
		shop.Theme4BuyButton = NewButton ("BuyTheme4", shop.Theme4Unlock, 4, 1, panel);
		NewButton ("CloseShop", shop.ShopScreenClose, 5, 3, panel);
		var exit = shop.ExitPopup = NewObject ("ExitPopup", 0, 0, shop.gameObject, false);
		NewButton ("ExitYes", shop.ExitPopupYes, -1, 0, exit);
		NewButton ("ExitNo", shop.ExitPopupNo, 1, 0, exit);

		var notifications = NewObject ("Notifications").AddComponent<LocalNotifications> ();
		notifications.Title = "Balloon Shooter";
		notifications.Message = "The balloons are waiting for you";
		Decor ();
		NewObject ("DecorBalloon", -6, -3).AddComponent<Balloonxyz> ();
		NewObject ("Logo", 3, 2.5f).AddComponent<RepositionX> ().Reposition = true;
	}

	/// <summary>
	/// Builds four theme buttons at x -6, -2, 2 and 6, each with a lock object on the same spot.
	/// </summary>
	static void ThemeSelection ()
	{
		NewCamera ();
		var themes = NewObject ("ThemeManager").AddComponent<ThemeManager> ();
		themes.ThemeButton = new Button[4];
		themes.LockButton = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// A fresh copy on each pass is required. The for loop has a single variable i, which
			// is 4 when the loop ends, so capturing i directly would make every button call
			// SelectedTheme(4).
			int theme = i;
			themes.ThemeButton [i] = NewButton ("Theme" + (i + 1), () => themes.SelectedTheme (theme), -6 + 4 * i, 0);
			// Only the first lock is built inactive, because i > 0 is false for i = 0; the locks
			// for themes 2 to 4 start active.
			themes.LockButton [i] = NewObject ("Lock" + (i + 1), -6 + 4 * i, 0, null, i > 0);
		}
		NewButton ("Home", themes.Home, -7, -4);
		NewButton ("UnlockAllThemes", themes.UnlockAllTheme, 7, -4);
	}

	static void ModeSelection ()
	{
		NewCamera ();
		var modes = NewObject ("ModeManager").AddComponent<ModeManager> ();
		modes.oneminute = NewButton ("OneMinute", modes.OneMinuteMode, -3, 0);
		NewButton ("Levels", modes.LevelsMode, 3, 0);
		NewButton ("Back", modes.Back, -7, -4);
	}

	static void LevelSelection ()
	{
		NewCamera ();
		var levels = NewObject ("LevelScreen").AddComponent<LevelScreen> ();
		// Places six level buttons at x = 2n - 7, which is -5, -3, -1, 1, 3 and 5. Here n is the
		// lambda's own parameter, so each click closure already has its own number and no copy is
		// needed.
		levels.Levels = Enumerable.Range (1, 6).Select (n => NewButton ("Level" + n, () => levels.LevelClicked (n), 2 * n - 7, 0)).ToArray ();
		NewButton ("Back", levels.Action_Back_Button, -7, -4);
		NewButton ("UnlockAll", levels.UnLockAll, 7, -4);
	}

	/// <summary>
	/// Scene index 4. GamePoolManager gets the balloon templates, textures, spawn and end points,
	/// theme roots, effects, counters and the power stone button. The sling, helicopter, level
	/// popups, pause screen and stars follow, each wired to the counters or buttons it shares.
	/// </summary>
	static void PlayArea ()
	{
		NewCamera ();
		var pool = NewObject ("GamePoolManager").AddComponent<GamePoolManager> ();
		pool.BaloonPrefab = new List<GameObject> ();
		for (int k = 1; k <= 4; k++) {
			// Four inactive balloon templates wait at y -20, well below the view. Each has both a
			// 3D and a 2D trigger collider and the tag "Ballon".
			var balloon = NewObject ("Balloon" + k, 0, -20, null, false);
			balloon.tag = "Ballon";
			balloon.transform.localScale = new Vector3 (1, 1.25f, 1);
			balloon.AddComponent<Renderer> ();
			balloon.AddComponent<BoxCollider> ().isTrigger = true;
			balloon.AddComponent<BoxCollider2D> ().isTrigger = true;
			balloon.AddComponent<Ballon> ();
			pool.BaloonPrefab.Add (balloon);
		}
		pool.TexBaloon = Enumerable.Range (1, 8).Select (i => NewTexture ("balloon" + i, 64, 80)).ToArray ();
		pool.PowerBallon = NewTexture ("power balloon", 64, 80);
		pool.PowerStoneTex = NewTexture ("power stone", 64, 80);
		pool.ParticalTexture = Enumerable.Range (1, 8).Select (i => NewTexture ("particle" + i)).ToArray ();
		pool.Baloonparent = NewObject ("Balloons").transform;
		// Three spawn points at y -7 and three end points at y 7, in columns x -5, 0 and 5, all
		// outside the view's y range of -5 to 5.
		pool.SpwanPoint1 = NewObject ("SpawnPoint1", -5, -7).transform;
		pool.SpwanPoint2 = NewObject ("SpawnPoint2", 0, -7).transform;
		pool.SpwanPoint3 = NewObject ("SpawnPoint3", 5, -7).transform;
		pool.EndPoint1 = NewObject ("EndPoint1", -5, 7).transform;
		pool.EndPoint2 = NewObject ("EndPoint2", 0, 7).transform;
		pool.EndPoint3 = NewObject ("EndPoint3", 5, 7).transform;
		// Four theme roots, all inactive. The waves animation is a child of the fourth root, so
		// its script runs only while that root is active.
		pool.Themes = Enumerable.Range (1, 4).Select (i => NewObject ("Theme" + i, 0, 0, null, false)).ToArray ();
		pool.Waves = NewAnimation (NewObject ("Waves", 0, -4, pool.Themes [3]), "wave", 4, true);
		pool.Clock = NewObject ("Clock", 6, 3, null, false);
		pool.Clock.AddComponent<ClockManager> ().minuteTransform = NewObject ("MinuteHand", 6, 3, pool.Clock).transform;
		pool.BallonParticle = NewObject ("PopEffect", 0, -20).AddComponent<ParticleSystem> ();
		pool.BombParticle = NewObject ("BombEffect", 0, -20).AddComponent<ParticleSystem> ();
		// The explosion is an inactive child of the bomb effect, and both particle systems wait at
		// y -20.
		NewObject ("Explosion", 0, -20, pool.BombParticle.gameObject, false).AddComponent<CFX_AutoStopLoopedEffect> ();
		pool.tx = NewText ("Score", -7, 4.5f);
		pool.CyrstalCounter = NewText ("Crystals", -5, 4.5f);
		pool.TimerText = NewText ("Timer", 5, 4.5f);
		pool.PowerStoneCounterTex = NewText ("PowerStones", 7, -3);
		pool.BalllonCountertx1 = NewText ("BalloonsLeft", -2, 4.5f);
		pool.BalllonCountertx2 = NewText ("BalloonsLeft2", -2, 4);
		pool.StoneCounterTx1 = NewText ("StonesLeft", 2, 4.5f);
		pool.StoneCounterTx2 = NewText ("StonesLeft2", 2, 4);
		// The power stone and pause buttons get a BoxCollider. The host treats an object that has
		// colliders as clickable only while one of them is enabled; an object with none is always
		// clickable.
		pool.PowerStoneButton = NewButton ("PowerStone", pool.HitPowerStone, 7, -4).gameObject;
		pool.PowerStoneButton.AddComponent<BoxCollider> ();

		// The sling and its centre both sit at (0, -1). The drag limits are x from -3 to 3 and y
		// from -5 to -1, so the top limit equals the rest height.
		var sling = NewObject ("Sling", 0, -1).AddComponent<SlingDrag> ();
		sling.gameObject.AddComponent<BoxCollider> ();
		sling.FiXMiddle = NewObject ("SlingCentre", 0, -1).transform;
		sling.MinX = -3;
		sling.MaxX = 3;
		sling.MinY = -5;
		sling.MaxY = -1;
		// Each band line runs from a fixed root point at (-1, 0) or (1, 0) to an end point. The
		// end points and the dummy stone are children of the sling, so they move with it.
		sling.Line_1 = NewObject ("Line1").AddComponent<LineRenderer> ();
		sling.Line_2 = NewObject ("Line2").AddComponent<LineRenderer> ();
		sling.Line_1_Start = NewObject ("Line1Start", -1, 0).transform;
		sling.Line_2_Start = NewObject ("Line2Start", 1, 0).transform;
		sling.Line_1_End = NewObject ("Line1End", -0.3f, -1, sling.gameObject).transform;
		sling.Line_2_End = NewObject ("Line2End", 0.3f, -1, sling.gameObject).transform;
		sling.DummyStone = NewObject ("DummyStone", 0, -1, sling.gameObject);
		// The sling gets the same two TextMesh objects the pool shows as StonesLeft and
		// StonesLeft2, so both scripts write to one display.
		sling.StoneCounterTx1 = pool.StoneCounterTx1;
		sling.StoneCounterTx2 = pool.StoneCounterTx2;
		sling.Freelist = new List<GameObject> ();
		sling.Uselist = new List<GameObject> ();
		var stone = sling.prefab = NewObject ("Stone", 0, -20, null, false);
		stone.tag = "Stone";
		stone.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		stone.AddComponent<Rigidbody> ().mass = 0.1f;
		stone.AddComponent<SphereCollider> ().isTrigger = true;
		stone.AddComponent<CircleCollider2D> ().isTrigger = true;
		// The coin counter is a separate root, not a child of the stone. As a child of the
		// inactive template it would be inactive too.
		stone.AddComponent<CollisionController> ().CoinCounter_Text = NewText ("Coins", -7, 3.5f);

		// The helicopter starts at (-12, 3) on its start point and is scaled twice as wide as
		// tall. Its trigger collider starts disabled, and its blast is an inactive child with a
		// six-frame animation that does not loop.
		var helicopter = NewObject ("Helicopter", -12, 3);
		helicopter.transform.localScale = new Vector3 (2, 1, 1);
		var flight = NewObject ("HelicopterAnimation").AddComponent<HelicopterAnimation> ();
		flight.Helicopter = NewAnimation (helicopter, "helicopter", 4, true);
		flight.Col = helicopter.AddComponent<BoxCollider> ();
		flight.Col.isTrigger = true;
		flight.Col.enabled = false;
		flight.StartPoint1 = NewObject ("HeliStart", -12, 3).transform;
		flight.Endpoint1 = NewObject ("HeliEnd", -2.5f, 3).transform;
		flight.aus = flight.gameObject.AddComponent<AudioSource> ();
		flight.aus.clip = new AudioClip ("helicopter", 12);
		flight.HeliBombPart = NewObject ("HeliBlast", -12, 3, helicopter, false);
		NewAnimation (flight.HeliBombPart, "blast", 6, false);

		var levels = NewObject ("LevelController").AddComponent<LevelController> ();
		// Builds one inactive popup under the LevelController with Home, Retry, Levels and Share,
		// plus Next only when next is true; that Next button is stored on the pool. Both popups
		// reuse the same button names, and Find takes the first active match, so a click goes to
		// whichever popup is active.
		GameObject NewPopup (string name, bool next)
		{
			var popup = NewObject (name, 0, 0, levels.gameObject, false);
			if (next)
				pool.NextButton = NewButton ("Next", levels.Action_Next, 4, -2, popup).gameObject;
			NewButton ("Home", levels.Action_Home, -4, -2, popup);
			NewButton ("Retry", levels.Action_Retry, -2, -2, popup);
			NewButton ("Levels", levels.Action_Level, 0, -2, popup);
			NewButton ("Share", levels.Action_Share_Button, 2, -2, popup);
			return popup;
		}
		levels.LevelCompletionPopup = NewPopup ("LevelComplete", true);
		levels.LevelFailPopup = NewPopup ("LevelFailed", false);

		// The pause screen's buttons are named PauseLevels, PauseHome and PauseSound so that Find
		// never matches them against the popups' Levels and Home.
		var pause = NewObject ("PauseController").AddComponent<PauseController> ();
		pause.PauseButton = NewButton ("Pause", pause.Action_Pause_Button, 8, 4.5f).gameObject;
		pause.PauseButton.AddComponent<BoxCollider> ();
		var screen = pause.Pause_Screen = NewObject ("PauseScreen", 0, 0, pause.gameObject, false);
		NewButton ("Resume", pause.Action_Resume_Button, 0, 2, screen);
		NewButton ("PauseLevels", pause.Action_Level_Button, 0, 1, screen);
		NewButton ("PauseHome", pause.Action_Home_Button, 0, 0, screen);
		pause.SoundButton = NewButton ("PauseSound", pause.Sound_On_Off, 0, -1, screen);
		SoundSprites (pause.SoundButton, out pause.SoundOn, out pause.SoundOff);

		var stars = NewObject ("StarSystem").AddComponent<StarSystem> ();
		stars.Star_parent = NewObject ("Stars", 0, 2, stars.gameObject, false);
		// Places four stars at x -1.5, -0.5, 0.5 and 1.5 under an inactive parent, so none is
		// active until that parent is turned on.
		stars.Stars = Enumerable.Range (0, 4).Select (i => NewObject ("Star" + i, i - 1.5f, 2, stars.Star_parent)).ToArray ();

		Decor ();
		// The ground is a strip 40 units wide at y -15, far below the view, and its
		// BowDemoScript's Ground field points back at the ground object itself.
		var ground = NewObject ("Ground", 0, -15);
		ground.transform.localScale = new Vector3 (40, 1, 1);
		ground.AddComponent<BoxCollider2D> ();
		ground.AddComponent<BowDemoScript> ().Ground = ground;
		NewObject ("Trajectory").AddComponent<TrajectoryManager> ();
	}
}
