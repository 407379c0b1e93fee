/*
 * Checks special content: bombs, the helicopter, animated waves, the one-minute mode and power
 * stones and balloons. Each test starts a level, advances simulated time through Host, and times
 * events against the level's judgment popup. Animation is measured by sampling the renderer's
 * texture frame by frame, and pooled stones are followed across the free and in-use lists of
 * SlingDrag.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialTests : PlayTest
{
	/// <summary>How many different frames the object's animation shows over the time.</summary>
	static int FramesShown (GameObject g, float seconds)
	{
		var seen = new HashSet<Texture> ();
		// Host.Frame () runs after each sample, so seconds / FrameTime frames are read and each
		// distinct texture counts once.
		for (int i = 0; i < seconds / Host.FrameTime; i++, Host.Frame ())
			seen.Add (g.GetComponent<Renderer> ().sharedMaterial.mainTexture);
		return seen.Count;
	}

	[Theory]
	[InlineData (4)]
	[InlineData (5)]
	[InlineData (6)]
	public void A_bomb_explodes_and_the_level_is_judged_a_second_later (int level)
	{
		Play (level);
		Printed ();
		var bomb = Shoot (b => b.GetComponent<Ballon> ().IsBomb);
		var explosion = WaitFor (() => Find ("Explosion"), 4);
		Assert.Contains ("sound: bomb", Printed ());
		// The explosion sits two levels below the bomb balloon in the hierarchy.
		Assert.Same (bomb.transform, explosion.transform.parent.parent);
		Assert.True (explosion.GetComponent<ParticleSystem> ().isPlaying);
		explosion.transform.parent.parent = null; // keeps the effect running if its balloon leaves the screen
		// The level is judged between 0.9 and 1.1 seconds after the explosion.
		Host.Wait (0.9f);
		Assert.Null (Find ("LevelFailed"));
		Host.Wait (0.2f);
		Assert.NotNull (Find ("LevelFailed"));
		Host.Wait (1.5f);
		Assert.False (explosion.GetComponent<ParticleSystem> ().isPlaying);
	}

	[Fact]
	public void The_helicopter_flies_in_hovers_and_flies_back_animating_all_along ()
	{
		Play (5);
		var helicopter = Find ("Helicopter");
		var collider = helicopter.GetComponent<BoxCollider> ();
		Assert.True (FramesShown (helicopter, 1) > 1);
		Printed ();
		// The helicopter becomes hittable within 25 seconds, when its collider turns on and its
		// sound plays.
		WaitFor (() => collider.enabled ? helicopter : null, 25);
		Assert.Contains ("sound: helicopter", Printed ());
		Host.Wait (2.5f);
		Assert.InRange (helicopter.transform.position.x, -8, -6);
		Assert.InRange (Find ("HelicopterAnimation").GetComponent<AudioSource> ().volume, 0.4f, 0.6f);
		Host.Wait (3);
		// After flying in it hovers at x = -2.5 with the collider on, then turns round (negative x
		// scale) and leaves.
		Assert.Equal (-2.5f, helicopter.transform.position.x, 2);
		Assert.True (collider.enabled && helicopter.activeSelf);
		Host.Wait (2);
		Assert.False (collider.enabled);
		Assert.True (helicopter.transform.localScale.x < 0 && helicopter.transform.position.x < -2.5f);
		Assert.True (FramesShown (helicopter, 5) > 1);
		// It ends at x = -12 with its scale flipped back, ready to fly in again.
		Assert.Equal (-12, helicopter.transform.position.x, 2);
		Assert.True (helicopter.transform.localScale.x > 0);
	}

	[Fact]
	public void A_stone_brings_the_helicopter_down_and_the_level_is_judged ()
	{
		Play (5);
		var helicopter = Find ("Helicopter");
		WaitFor (() => helicopter.GetComponent<BoxCollider> ().enabled ? helicopter : null, 25);
		Printed ();
		Assert.True (ShootAt (helicopter, Find ("HeliEnd").transform.position));
		var blast = WaitFor (() => Find ("HeliBlast"), 4);
		Assert.Contains ("sound: bomb", Printed ());
		// A hit hides the helicopter, stops its sound and holds it in place while the blast runs
		// and ends.
		Assert.False (helicopter.GetComponent<Renderer> ().enabled);
		Assert.False (Find ("HelicopterAnimation").GetComponent<AudioSource> ().isPlaying);
		float x = helicopter.transform.position.x;
		Host.Wait (1.4f);
		Assert.Equal (x, helicopter.transform.position.x);
		Assert.False (blast.activeSelf);
		Assert.Null (Find ("LevelFailed"));
		Host.Wait (0.2f);
		Assert.NotNull (Find ("LevelFailed"));
	}

	[Fact]
	public void Waves_animate_for_as_long_as_the_level_runs ()
	{
		ThemeManager.CurrentTheme = 3;
		Play (1);
		Host.Wait (5);
		var waves = Find ("Waves");
		Assert.NotNull (waves);
		// The theme 3 waves cycle through four textures within one second.
		Assert.Equal (4, FramesShown (waves, 1));
	}

	[Fact]
	public void One_minute_mode_runs_its_clock_and_judges_at_sixty_seconds ()
	{
		PlayerPrefs.SetInt ("OneMin", 1);
		Begin ("ModeSelection");
		Click ("OneMinute");
		Assert.NotNull (Find ("Clock"));
		var first = WaitFor (() => Balloons ().FirstOrDefault (), 2);
		// One-minute mode raises the stone limit to 400 and hides both counters.
		Assert.Equal (400, SlingDrag.Instance.StoneLimit);
		Assert.Null (Find ("BalloonsLeft") ?? Find ("StonesLeft"));
		Host.Wait (1.2f);
		Assert.Equal (2, Balloons ().Count);
		Host.Wait (8.3f);
		Assert.Equal ("10", Text ("Timer"));
		// At 10 of 60 seconds the hand has turned 60 degrees clockwise; a rotation of -60 degrees
		// about z has quaternion z = -sin(30 degrees) = -0.5.
		Assert.Equal (-0.5f, Find ("MinuteHand").transform.localRotation.z, 2);
		Host.Wait (50);
		Assert.Equal ("60", Text ("Timer"));
		Assert.Null (Find ("LevelFailed"));
		Host.Wait (1.5f);
		Assert.NotNull (Find ("LevelFailed"));
		// The mode always ends in LevelFailed with Next hidden.
		Assert.False (Pool.NextButton.activeSelf);
	}

	[Fact]
	public void A_power_stone_pops_every_balloon_on_screen ()
	{
		PlayerPrefs.SetInt ("PowerStones", 2);
		Play (1);
		Assert.Equal ("2", Text ("PowerStones"));
		WaitFor (() => Balloons ().Count > 1 ? Pool : null);
		Click ("PowerStone");
		// Clicking spends one power stone from the pref, 2 to 1, before any shot.
		Assert.Equal (1, PlayerPrefs.GetInt ("PowerStones"));
		Assert.True (SlingDrag.Instance.IsPowerStone);
		Assert.NotNull (Shoot (b => true));
		var shown = Balloons ();
		WaitFor (() => Pool.HitCounter > 0 ? Pool : null, 4);
		// Every balloon on screen is hit at once: colliders turn off and balloons fall below y =
		// -6.5.
		Assert.All (shown.Where (b => b.activeSelf), b => Assert.False (b.GetComponent<Collider2D> ().enabled));
		Assert.DoesNotContain (Balloons (), b => b.transform.position.y > -6.5f);
		Assert.True (Pool.HitCounter >= 2);
		Assert.Equal ((10 * Pool.HitCounter).ToString (), Text ("Score"));
		// A power stone leaves the normal stone count at 30.
		Assert.Equal ("30", Text ("StonesLeft"));
		Click ("PowerStone");
		Assert.Equal ("0", Text ("PowerStones"));
		// At zero power stones the button no longer takes clicks.
		Assert.False (Host.Click ("PowerStone"));
	}

	[Fact]
	public void A_power_stone_fired_again_from_the_pool_is_a_plain_stone ()
	{
		PlayerPrefs.SetInt ("PowerStones", 1);
		Play (-1);
		Click ("PowerStone");
		Host.Drag ("Sling", 3, -3);
		var stone = SlingDrag.Instance.Uselist.Single ();
		Assert.True (stone.GetComponent<CollisionController> ().IsPowerStone);
		WaitFor (() => SlingDrag.Instance.Freelist.Contains (stone) ? stone : null, 11);
		// Up to 50 shots are fired until the pool hands out the same stone object again.
		for (int shots = 0; shots < 50 && !SlingDrag.Instance.Uselist.Contains (stone); shots++)
			Host.Drag ("Sling", 3, -3);
		Assert.Contains (stone, SlingDrag.Instance.Uselist);
		// The power flag belongs to the launch, not the object, so reuse from the pool clears it.
		Assert.False (stone.GetComponent<CollisionController> ().IsPowerStone);
	}

	[Fact]
	public void A_power_balloon_scores_fifty ()
	{
		Play (6);
		var power = Shoot (b => b.GetComponent<Ballon> ().IsPowerBallon);
		Assert.True (Popped (power));
		// A single power balloon adds 50 to the score instead of 10.
		Assert.Equal ("50", Text ("Score"));
	}
}
