/*
 * Tests of the menu scenes, each run on a fresh host. A case sets any prefs it needs and starts at
 * the title with Begin. It then clicks buttons by object name or presses keys through the host.
 * Results are read from captured output, saved prefs, the loaded scene name, button
 * interactability and which named objects Find still returns.
 */
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Title_shows_the_banner_schedules_one_notification_and_takes_the_sound_pref ()
	{
		// Sound 0 is stored before the title loads, so the title must read it, giving listener
		// volume 0 and the SoundOff sprite.
		PlayerPrefs.SetInt ("Sound", 0);
		Begin ();
		// Loading the title a second time still leaves a single scheduled notification, so a
		// reload does not schedule another.
		Host.LoadLevel (0);
		string printed = Printed ();
		Assert.Contains ("ad: banner " + UI_Controller.BannerAdId, printed);
		Assert.Contains (": Balloon Shooter: ", printed);
		Assert.Single (Singleton<UM_NotificationController>.Instance.Scheduled);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("SoundOff", Find ("Sound").GetComponent<UnityEngine.UI.Image> ().sprite.name);
	}

	[Fact]
	public void Play_opens_the_theme_choice_where_a_locked_theme_is_refused_at_once ()
	{
		Begin ();
		Click ("Play");
		Assert.Equal ("ThemeSelection", Application.loadedLevelName);
		Assert.False (Host.Click ("Theme4"));
		Assert.Contains ("Theme4 is off", Printed ());
	}

	[Fact]
	public void Sound_button_mutes_and_unmutes_and_saves_the_choice ()
	{
		Begin ();
		Click ("Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound", 1));
		Printed ();
		// While muted, opening the shop prints no sound line, because AudioSource.Play prints only
		// when AudioListener.volume is above zero.
		Click ("Shop");
		Assert.DoesNotContain ("sound:", Printed ());
		Click ("Sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound", 0));
		Click ("CloseShop");
		Assert.Contains ("sound: click", Printed ());
	}

	[Fact]
	public void Share_hands_over_text_link_and_a_screen_sized_picture ()
	{
		Begin ();
		Click ("Share");
		// 1280x720 is the stub screen size, so the shared picture is taken at full screen size.
		Assert.Contains ("share: Balloon Shooter https://play.google.com/store/apps/details?id=com.vallelia.balloonshooter 1280x720 image", Printed ());
	}

	[Fact]
	public void Shop_opens_and_closes_and_escape_closes_it_or_toggles_the_exit_popup ()
	{
		Begin ();
		Click ("Shop");
		Assert.True (Find ("ShopPanel").activeSelf);
		Assert.False (On ("Shop"));
		Click ("CloseShop");
		Assert.Null (Find ("ShopPanel"));
		Printed ();
		Click ("Shop");
		Assert.Contains ("ad: interstitial", Printed ());
		// The Escape presses do these in turn: close the open shop and re-enable its button, open
		// the exit popup, close it, open it again for ExitNo, and open it once more for ExitYes,
		// which sets QuitRequested through Application.Quit.
		Host.Key (KeyCode.Escape);
		Assert.Null (Find ("ShopPanel"));
		Assert.True (On ("Shop"));
		Host.Key (KeyCode.Escape);
		Assert.NotNull (Find ("ExitPopup"));
		Host.Key (KeyCode.Escape);
		Assert.Null (Find ("ExitPopup"));
		Host.Key (KeyCode.Escape);
		Click ("ExitNo");
		Assert.Null (Find ("ExitPopup"));
		Host.Key (KeyCode.Escape);
		Click ("ExitYes");
		Assert.True (Host.QuitRequested);
	}

	[Fact]
	public void Purchases_follow_the_balances_take_their_cost_and_refresh_the_buttons ()
	{
		// Worked costs: 25 crystals less 15 for one minute leave 10, and less 10 for a power stone
		// leave 0. A third purchase is then refused with the balance unchanged, and 3000 points
		// buy theme 2, leaving 0. Theme 3 is already owned through t3, so its button is off.
		PlayerPrefs.SetInt ("TotalCrystal", 25);
		PlayerPrefs.SetInt ("TotalPoints", 3000);
		PlayerPrefs.SetInt ("t3", 1);
		Begin ();
		Click ("Shop");
		Assert.True (On ("BuyPowerStone") && On ("BuyOneMinute") && On ("BuyTheme2"));
		Assert.False (On ("BuyTheme3") || On ("BuyTheme4"));
		Click ("BuyOneMinute");
		Assert.Equal (10, PlayerPrefs.GetInt ("TotalCrystal"));
		Assert.Equal (1, PlayerPrefs.GetInt ("OneMin"));
		Click ("BuyPowerStone");
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalCrystal"));
		Assert.Equal (1, PlayerPrefs.GetInt ("PowerStones"));
		Assert.False (Host.Click ("BuyPowerStone"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalCrystal"));
		// The buttons and the crystal count are checked only after 0.3 s of waiting.
		Host.Wait (0.3f);
		Assert.False (On ("BuyPowerStone") || On ("BuyOneMinute"));
		Assert.Equal ("0", Text ("Crystals"));
		Assert.Equal (1, PlayerPrefs.GetInt ("PowerStones"));
		Click ("BuyTheme2");
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalPoints"));
		Assert.Equal (1, PlayerPrefs.GetInt ("t2"));
	}

	[Fact]
	public void Themes_open_by_their_keys_and_an_open_one_is_chosen ()
	{
		PlayerPrefs.SetInt ("t3", 1);
		Begin ("ThemeSelection");
		Assert.NotNull (Find ("Lock2"));
		Assert.Null (Find ("Lock3"));
		Assert.False (Host.Click ("Theme2"));
		// Unlocking all themes opens every theme button and removes the locks but stores no t4
		// key.
		Click ("UnlockAllThemes");
		Assert.True (On ("Theme2") && On ("Theme4"));
		Assert.Null (Find ("Lock4"));
		Assert.Equal (0, PlayerPrefs.GetInt ("t4"));
		Click ("Theme3");
		// Theme3 gives CurrentTheme 2, so the theme index counts from zero.
		Assert.Equal (2, ThemeManager.CurrentTheme);
		Assert.Equal ("ModeSelection", Application.loadedLevelName);
		Host.LoadLevel ("ThemeSelection");
		Click ("Home");
		Assert.Equal ("Title_Scene", Application.loadedLevelName);
	}

	[Fact]
	public void Modes_one_minute_only_when_bought_levels_and_back ()
	{
		Begin ("ModeSelection");
		Assert.False (On ("OneMinute"));
		Click ("Levels");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		PlayerPrefs.SetInt ("OneMin", 1);
		Host.LoadLevel ("ModeSelection");
		Click ("OneMinute");
		Assert.Equal (-1, LevelScreen.LevelNo);
		Assert.Equal ("PlayArea", Application.loadedLevelName);
		Host.LoadLevel ("ModeSelection");
		Click ("Back");
		Assert.Equal ("ThemeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void Levels_open_by_their_keys_and_a_level_is_chosen ()
	{
		Begin ("ModeSelection");
		Click ("Levels");
		Printed ();
		// l3 is set while the level screen is already up, so Back and then Levels again are needed
		// for it to show. Level1 is open with no key at all.
		PlayerPrefs.SetInt ("l3", 1);
		Click ("Back");
		Click ("Levels");
		Assert.Contains ("ad: interstitial", Printed ());
		Assert.True (On ("Level1") && On ("Level3"));
		Assert.False (On ("Level2") || On ("Level4") || On ("Level6"));
		Click ("UnlockAll");
		Assert.Equal (500, PlayerPrefs.GetInt ("TotalCrystal"));
		Assert.Equal (100000, PlayerPrefs.GetInt ("TotalPoints"));
		Click ("Level3");
		Assert.Equal (3, LevelScreen.LevelNo);
		Assert.Equal ("PlayArea", Application.loadedLevelName);
	}

	[Fact]
	public void Escape_goes_back_one_menu ()
	{
		Begin ("LevelSelection");
		Host.Key (KeyCode.Escape);
		Assert.Equal ("ModeSelection", Application.loadedLevelName);
		Host.Key (KeyCode.Escape);
		Assert.Equal ("ThemeSelection", Application.loadedLevelName);
		Host.Key (KeyCode.Escape);
		Assert.Equal ("Title_Scene", Application.loadedLevelName);
	}

	[Fact]
	public void One_sound_manager_lives_through_every_load ()
	{
		Begin ();
		var first = SoundManager.Instance;
		Click ("Play");
		Click ("Home");
		// After two scene loads there is still exactly one SoundManager, and it is the first
		// instance.
		Assert.Single (Object.FindObjectsOfType<SoundManager> ());
		Assert.Same (first, SoundManager.Instance);
		Printed ();
		Click ("Play");
		Assert.Contains ("sound: click", Printed ());
	}

	[Fact]
	public void Game_parent_is_made_once_and_keeps_its_children_through_a_load ()
	{
		Begin ();
		var child = new GameObject ("kept");
		GameHandler.MakeChildOfGameParent (child.transform);
		var parent = GameHandler.GameParent;
		GameHandler.MakeChildOfGameParent (new GameObject ("other").transform);
		Assert.Same (parent, GameHandler.GameParent);
		Click ("Play");
		// The implicit bool on Object is false for destroyed objects, so this checks that both
		// survived the load.
		Assert.True (child && parent);
		Assert.Same (parent, child.transform.parent);
	}

	[Fact]
	public void Title_decor_moves ()
	{
		Begin ();
		float balloon = Find ("DecorBalloon").transform.position.y;
		Host.Wait (1);
		// The decor balloon rises about one unit in the first second. The background is scaled to
		// the 16:9 screen at height 10, so its x scale is about 17.78.
		Assert.Equal (balloon + 1, Find ("DecorBalloon").transform.position.y, 1);
		Assert.Equal (4, Find ("Logo").transform.position.x, 2);
		Assert.Equal (new Vector3 (10 * 16 / 9f, 10, 1).ToString (), Find ("Background").transform.localScale.ToString ());
		Host.Wait (4);
		// Cloud timeline: x is near 0 at 5 s and near 12 at 10.2 s. After 0.6 s more it is between
		// -12 and -11, so it went off the right and came back at the left.
		Assert.Equal (0, Find ("Cloud").transform.position.x, 0);
		Host.Wait (5.2f);
		Assert.Equal (12, Find ("Cloud").transform.position.x, 2);
		Host.Wait (0.6f);
		Assert.InRange (Find ("Cloud").transform.position.x, -12, -11);
	}

	[Fact]
	public void A_mistyped_command_or_name_says_so_and_the_game_goes_on ()
	{
		Begin ();
		Printed ();
		Host.Command ("jump");
		Host.Command ("click Nothing");
		// Each mistyped command prints exactly one line, so the two give two lines.
		Assert.Equal (2, Printed ().Trim ().Split ('\n').Length);
		Host.Command ("click Play");
		Assert.Equal ("ThemeSelection", Application.loadedLevelName);
	}
}
