/*
 * Checks the balloon shooter's play scene end to end: each test opens a scene, acts through
 * clicks, drags and key presses, then advances simulated time with Host.Wait before reading
 * labels, pools, prefs and Time.timeScale. Static state set before a level starts, such as the
 * theme or PlayerPrefs values, decides what the level shows. Results flow through the pool
 * manager's hit counter into stars, saved points and unlocks. The stone pools on
 * SlingDrag.Instance are counted to show whether a stone is in flight (44 free) or back (45 free).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : PlayTest
{
	[Fact]
	public void Level_one_starts_with_its_counts_theme_and_rising_balloons ()
	{
		// Theme index 1 shows the object named Theme2 and hides Theme1, so theme objects are
		// numbered one above the index.
		ThemeManager.CurrentTheme = 1;
		Begin ("LevelSelection");
		Click ("Level1");
		Assert.Equal ("PlayArea", Application.loadedLevelName);
		Assert.NotNull (Find ("Theme2"));
		Assert.Null (Find ("Theme1"));
		// No balloon exists at load; the first appears within the next second, and each spawns in
		// one of three lanes at x = -5, 0 or 5.
		Assert.Empty (Balloons ());
		Host.Wait (1);
		Assert.Equal ("30", Text ("StonesLeft"));
		Assert.Equal ("30", Text ("BalloonsLeft"));
		var first = Assert.Single (Balloons ());
		Assert.Contains (first.transform.position.x, new[] { -5f, 0f, 5f });
		float y = first.transform.position.y;
		Host.Wait (4);
		Assert.True (first.transform.position.y > y);
		// Four seconds later more balloons have spawned, taking the remaining count from 30 to 28.
		Assert.Equal ("28", Text ("BalloonsLeft2"));
		Assert.All (Balloons (), b => Assert.Contains (b.transform.position.x, new[] { -5f, 0f, 5f }));
	}

	[Fact]
	public void A_long_pull_fires_a_stone_and_a_short_one_does_not ()
	{
		Play (1);
		// Printed () is called once before the drag so that the later check is read against what
		// is printed after this point.
		Printed ();
		Assert.True (Host.Drag ("Sling", 0, -5));
		Assert.Contains ("sound: sling", Printed ());
		Assert.Equal ("29", Text ("StonesLeft"));
		Assert.Null (Find ("DummyStone"));
		// Comparing ToString output tolerates float differences below the printed precision.
		Assert.Equal (new Vector3 (0, -1, 0).ToString (), Find ("Sling").transform.position.ToString ());
		// The stone on the sling reappears within a quarter second of the shot.
		Host.Wait (0.26f);
		Assert.NotNull (Find ("DummyStone"));
		// A 3-unit pull is too short to fire: the stone count stays 29 and the free pool still
		// holds 44.
		Host.Drag ("Sling", 0, -3);
		Assert.Equal ("29", Text ("StonesLeft"));
		Assert.Equal (44, SlingDrag.Instance.Freelist.Count);
	}

	[Fact]
	public void The_last_stone_ends_the_level ()
	{
		Play (1);
		Host.Wait (1);
		for (int i = 0; i < 30; i++)
			Host.Drag ("Sling", 3, -5);
		Assert.Equal ("0", Text ("StonesLeft"));
		// With ?? either popup counts; neither may show until the last stone has had time to land.
		Assert.Null (Find ("LevelFailed") ?? Find ("LevelComplete"));
		Host.Wait (2);
		Assert.True (GamePoolManager.IsLevelCompleted);
		Assert.NotNull (Find ("LevelFailed") ?? Find ("LevelComplete"));
	}

	[Fact]
	public void A_stone_pops_the_balloon_it_meets_and_goes_back_to_the_pool ()
	{
		Play (1);
		Printed ();
		var target = Shoot (b => true);
		Assert.True (Popped (target));
		Assert.Contains ("sound: pop", Printed ());
		Assert.Equal ("10", Text ("Score"));
		Assert.Equal (45, SlingDrag.Instance.Freelist.Count);
	}

	[Fact]
	public void Stones_and_balloons_that_meet_nothing_go_back_to_their_pools ()
	{
		Play (1);
		Host.Drag ("Sling", 3, -3);
		int frames = 0;
		// Each lambda bumps frames and returns null to keep waiting; the "++frames > 0" test is
		// always true and exists only to count frames.
		var balloon = WaitFor (() => ++frames > 0 ? Balloons ().FirstOrDefault () : null, 2);
		WaitFor (() => ++frames > 0 && !balloon.activeSelf ? balloon : null, 6);
		Assert.Contains (balloon, Pool.FreeList);
		Assert.Single (SlingDrag.Instance.Uselist);
		WaitFor (() => ++frames > 0 && SlingDrag.Instance.Uselist.Count == 0 ? Pool : null, 10);
		// frames times the frame time is the time from the drag until the stone went back, so a
		// stone that hits nothing returns after about ten seconds.
		Assert.InRange (frames * Host.FrameTime, 9.9f, 10.1f);
		Assert.Equal (45, SlingDrag.Instance.Freelist.Count);
		Assert.Equal ("0", Text ("Score"));
	}

	[Theory]
	[InlineData (1, 9, "LevelFailed", 0, null)]
	[InlineData (3, 15, "LevelFailed", 1, null)]
	[InlineData (2, 20, "LevelFailed", 1, null)]
	[InlineData (2, 40, "LevelComplete", 2, "l3")]
	[InlineData (5, 46, "LevelComplete", 3, "l6")]
	[InlineData (6, 35, "LevelComplete", 2, "l7")]
	[InlineData (-1, 10, "LevelFailed", 0, null)]
	[InlineData (-1, 40, "LevelComplete", 3, null)]
	public void The_hit_count_judges_the_level (int level, int hits, string popup, int stars, string unlocked)
	{
		PlayerPrefs.SetInt ("TotalPoints", 100);
		// Hits alone decide the outcome; for example (2, 40) completes with 2 stars, adds 10 * 40
		// to the preset 100 for 500 points and unlocks l3.
		Play (level);
		Pool.HitCounter = hits;
		Pool.Score = 10 * hits;
		Printed ();
		Pool.CheckLevelCompletion ();
		Host.Wait (1.6f);
		Assert.NotNull (Find (popup));
		Assert.Contains ("ad: interstitial", Printed ());
		Assert.False (Find ("Pause").GetComponent<Collider> ().enabled);
		Assert.NotNull (Find ("Stars"));
		Assert.Equal (stars, Enumerable.Range (1, 3).Count (i => Find ("Star" + i) != null));
		Assert.Equal (stars > 0 ? 100 + 10 * hits : 100, PlayerPrefs.GetInt ("TotalPoints"));
		Assert.Equal (stars, PlayerPrefs.GetInt ("TotalCrystal"));
		// With no unlock expected the next level's key must stay 0, e.g. l2 after failing level 1,
		// or l0 for level -1.
		Assert.Equal (unlocked == null ? 0 : 1, PlayerPrefs.GetInt (unlocked ?? "l" + (level + 1)));
		// Next appears only on a completed level from 1 to 5, so level 6 and level -1 show no
		// Next.
		Assert.Equal (popup == "LevelComplete" && level > 0 && level < 6, Find ("Next") != null);
	}

	[Fact]
	public void Stars_come_one_by_one_half_a_second_apart ()
	{
		Play (1);
		// Alpha3 shows three stars and Alpha0 none; stars appear at 0.5 s steps, and the Stars
		// panel stays after they clear.
		Host.Key (KeyCode.Alpha3);
		Assert.NotNull (Find ("Stars"));
		Assert.Null (Find ("Star1"));
		Host.Wait (0.5f);
		Assert.NotNull (Find ("Star1"));
		Assert.Null (Find ("Star2"));
		Host.Wait (0.5f);
		Assert.NotNull (Find ("Star2"));
		Assert.Null (Find ("Star3"));
		Host.Wait (0.5f);
		Assert.NotNull (Find ("Star3"));
		Host.Key (KeyCode.Alpha0);
		Host.Wait (1.5f);
		Assert.Null (Find ("Star1"));
		Assert.NotNull (Find ("Stars"));
	}

	[Fact]
	public void Pause_freezes_the_game_and_resume_goes_on ()
	{
		Play (1);
		var balloon = WaitFor (() => Balloons ().FirstOrDefault ());
		Click ("Pause");
		Assert.NotNull (Find ("PauseScreen"));
		float y = balloon.transform.position.y;
		Host.Wait (1);
		Assert.Equal (y, balloon.transform.position.y);
		Host.Key (KeyCode.Escape);
		Assert.Null (Find ("PauseScreen"));
		Host.Wait (0.5f);
		Assert.True (balloon.transform.position.y > y);
		Host.Key (KeyCode.Escape);
		// A second Escape pauses again, which sets the time scale to 0 until Resume restores it to
		// 1.
		Assert.Equal (0, Time.timeScale);
		Click ("Resume");
		Assert.Equal (1, Time.timeScale);
		Click ("Pause");
		Click ("PauseSound");
		// PauseSound toggles the Sound pref, and the fallbacks differ so each check needs the
		// stored value.
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound", 1));
		Click ("PauseSound");
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound", 0));
		Click ("PauseLevels");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		// Leaving through the pause menu restores the time scale to 1 for the next scene.
		Assert.Equal (1, Time.timeScale);
		Play (1);
		Host.Key (KeyCode.Escape);
		Assert.NotNull (Find ("PauseScreen"));
		Click ("PauseHome");
		Assert.Equal ("Title_Scene", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Popup_buttons_lead_on ()
	{
		Play (1);
		Pool.HitCounter = 30;
		Pool.CheckLevelCompletion ();
		Printed ();
		Click ("Share");
		Assert.Contains ("share: Balloon Shooter https://apps.example/details?id=com.example.balloonshooter 1280x720 image", Printed ());
		var old = Pool;
		Click ("Next");
		Assert.Equal (2, LevelScreen.LevelNo);
		// Next loads a fresh pool manager with its hit counter back at 0.
		Assert.True (Pool != old && Pool.HitCounter == 0);
		Pool.CheckLevelCompletion ();
		Click ("Retry");
		Assert.Equal (2, LevelScreen.LevelNo);
		Assert.False (GamePoolManager.IsLevelCompleted);
		Assert.Null (Find ("LevelFailed"));
		Pool.CheckLevelCompletion ();
		Click ("Levels");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Play (1);
		Pool.CheckLevelCompletion ();
		Click ("Home");
		Assert.Equal ("Title_Scene", Application.loadedLevelName);
	}

	[Fact]
	public void Play_area_decor_moves_and_the_ground_takes_what_falls_on_it ()
	{
		Play (1);
		// The background is 10 units high and 10 * 16 / 9, about 17.78, wide.
		Assert.Equal (new Vector3 (10 * 16 / 9f, 10, 1).ToString (), Find ("Background").transform.localScale.ToString ());
		float x = Find ("Cloud").transform.position.x;
		Host.Wait (1);
		Assert.True (Find ("Cloud").transform.position.x > x);
		var ground = Find ("Ground").transform.position;
		Assert.Equal (new Vector3 (0, -15, ground.z).ToString (), ground.ToString ());
		var body = new GameObject ("Crate");
		body.transform.position = new Vector3 (0, -12, 0);
		body.AddComponent<Rigidbody> ();
		body.AddComponent<BoxCollider2D> ();
		Host.Wait (1.5f);
		// A destroyed Unity object converts to false, so this shows the ground removed the falling
		// crate.
		Assert.False (body);
	}
}
