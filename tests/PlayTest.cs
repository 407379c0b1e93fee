using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Starts a level as the level screen does, and aims the sling.</summary>
public abstract class PlayTest : GameTest
{
	const float Step = Host.FrameTime;

	protected static GamePoolManager Pool => GamePoolManager.Instance;

	protected static void Play (int level)
	{
		Begin ("LevelSelection");
		LevelScreen.LevelNo = level;
		Host.LoadLevel ("PlayArea");
	}

	protected static bool Shown (GameObject g) => g.activeInHierarchy && g.GetComponent<Renderer> ().enabled;

	protected static List<GameObject> Balloons () =>
		Find ("Balloons").transform.Cast<Transform> ().Select (t => t.gameObject).Where (Shown).ToList ();

	/// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
	protected static T WaitFor<T> (System.Func<T> found, float seconds = 60) where T : class
	{
		for (int i = 0; i < seconds / Step; i++, Host.Frame ())
			if (found () is T t)
				return t;
		return null;
	}

	/// <summary>Whether the balloon is hidden before the longest shot has landed.</summary>
	protected static bool Popped (GameObject balloon) => WaitFor (() => Shown (balloon) ? null : balloon, 4) != null;

	/// <summary>Shoots at the first balloon of the kind that rises into view; if none can be reached, at the next.</summary>
	protected static GameObject Shoot (System.Func<GameObject, bool> kind)
	{
		for (int tries = 0; tries < 5; tries++) {
			var target = WaitFor (() => Balloons ().FirstOrDefault (b => kind (b) && b.transform.position.y > -6));
			if (target != null && ShootAt (target))
				return target;
		}
		return null;
	}

	/// <summary>
	/// Drags the sling so that the stone meets the target where its steady motion takes it, at a
	/// moment when no other balloon, nor one that may rise meanwhile, is near the stone's path.
	/// The stone leaves one frame after the 12-frame drag, at velocity 4 × pull and under gravity.
	/// A target that halts at a point (stop) is aimed at there once it would have reached it.
	/// </summary>
	protected static bool ShootAt (GameObject target, Vector3? stop = null, float seconds = 20)
	{
		var spawns = Enumerable.Range (1, 3).Select (n => Find ("SpawnPoint" + n).transform.position).ToList ();
		for (int tries = 0; tries < seconds / Step; tries++) {
			var before = Balloons ().Append (target).Distinct ().ToDictionary (b => b, b => b.transform.position);
			Host.Frame ();
			if (!Shown (target))
				return false;
			var moving = before.Keys.Where (Shown).Select (b => (b, p: b.transform.position, v: b.transform.position - before [b])).ToList ();
			var (_, at, speed) = moving.First (m => m.b == target);
			for (int k = 8; k <= 160; k++) {
				Vector3 aim = at + speed * (11 + k);
				if (stop is Vector3 end && (11 + k) * speed.magnitude >= (end - at).magnitude)
					aim = end;
				float dx = aim.x / (4 * k * Step), dy = (aim.y + 1 + 9.81f * Step * Step * k * (k + 1) / 2) / (4 * k * Step);
				if (dx < -3 || dx > 3 || dy < 0 || dy > 4 || dx * dx + dy * dy < 3.6f * 3.6f || aim.y > 6.5f)
					continue;
				bool clear = Enumerable.Range (1, k - 1).All (i => {
					float x = dx * 4 * i * Step, y = -1 + dy * 4 * i * Step - 9.81f * Step * Step * i * (i + 1) / 2;
					bool Away (Vector3 other) => System.Math.Abs (other.x - x) > 1.1f || System.Math.Abs (other.y - y) > 1.2f;
					// a balloon that rises from a spawn point meanwhile is at most 4.7 units a second above it
					return moving.All (m => m.b == target || Away (m.p + m.v * (11 + i)))
						&& spawns.All (p => System.Math.Abs (p.x - x) > 1.1f || y > p.y + 4.7f * (11 + i) * Step + 1.2f);
				});
				if (clear)
					return Host.Drag ("Sling", -dx, -1 - dy);
			}
		}
		return false;
	}
}
