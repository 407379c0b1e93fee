// Stand-in for Unity's physics: plain bodies with gravity, 3D and 2D colliders compared in the
// x-y plane, and enter messages (triggers and 2D collisions) once per overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic;
		public Vector3 velocity;
		[NonSerialized] Vector3 force;

		/// <summary>A force in world axes, applied at the next step.</summary>
		public void AddForce (Vector3 worldForce)
		{
			if (!isKinematic)
				force += worldForce;
		}

		internal void Step (float dt)
		{
			velocity += force / mass * dt + new Vector3 (0, -9.81f * dt, 0);
			force = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static partial class Host
	{
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)> ();

		static bool Enabled (Component c) => c is Collider c3 ? c3.enabled : c is Collider2D c2 && c2.enabled;
		static bool Trigger (Component c) => c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger;

		/// <summary>Centre, half size of a box (or radius of a round one, in x) in world units.</summary>
		static (Vector3 centre, Vector2 half, bool round) Shape (Component c)
		{
			// Rotation is ignored here, so a turned box is still measured as axis-aligned, unlike
			// Unity.
			Vector3 s = c.transform.lossyScale;
			float sx = Math.Abs (s.x), sy = Math.Abs (s.y), r;
			switch (c) {
			case BoxCollider b:
				return (c.transform.position, new Vector2 (b.size.x * sx / 2, b.size.y * sy / 2), false);
			case BoxCollider2D b:
				return (c.transform.position, new Vector2 (b.size.x * sx / 2, b.size.y * sy / 2), false);
			case SphereCollider sp:
				r = sp.radius;
				break;
			default:
				r = ((CircleCollider2D)c).radius;
				break;
			}
			r *= Math.Max (sx, sy);
			return (c.transform.position, new Vector2 (r, r), true);
		}

		static bool Overlap (Component a, Component b)
		{
			var (pa, ha, ra) = Shape (a);
			var (pb, hb, rb) = Shape (b);
			if (ra && rb)
				return (new Vector2 (pa.x, pa.y) - new Vector2 (pb.x, pb.y)).magnitude <= ha.x + hb.x;
			if (ra) {
				(pa, ha, pb, hb) = (pb, hb, pa, ha);
			}
			if (!ra && !rb)
				return Math.Abs (pa.x - pb.x) <= ha.x + hb.x && Math.Abs (pa.y - pb.y) <= ha.y + hb.y;
			float cx = Mathf.Clamp (pb.x, pa.x - ha.x, pa.x + ha.x), cy = Mathf.Clamp (pb.y, pa.y - ha.y, pa.y + ha.y);
			return (new Vector2 (pb.x - cx, pb.y - cy)).magnitude <= hb.x;
		}

		static void PhysicsStep ()
		{
			var active = Objects.Where (g => g.activeInHierarchy).ToList ();
			var bodies = new HashSet<GameObject> (active.Where (g => g.GetComponent<Rigidbody> () != null));
			foreach (var g in bodies) {
				var body = g.GetComponent<Rigidbody> ();
				if (!body.isKinematic)
					body.Step (FrameTime);
			}
			var colliders = active.SelectMany (g => g.components).Where (Enabled).ToList ();
			var now = new HashSet<(Component, Component)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Component a = colliders [i], b = colliders [j];
					if (a.gameObject != b.gameObject && (a is Collider) == (b is Collider)
					    && (bodies.Contains (a.gameObject) || bodies.Contains (b.gameObject)) && Overlap (a, b))
						now.Add ((a, b));
				}
			// Only pairs that start touching are reported; Unity also sends stay and exit
			// messages, which never arrive here.
			var enters = now.Where (p => !touching.Contains (p)).ToList ();
			touching = now;
			foreach (var (a, b) in enters.OrderBy (p => p.Item1 is Collider ? 0 : 1)) {
				bool flat = a is Collider2D;
				// Two solid 3D colliders match neither branch, so they send nothing here, where
				// Unity sends OnCollisionEnter. No touching pair is pushed apart either, as
				// Unity's solver would do.
				if (Trigger (a) || Trigger (b)) {
					Notify (a.gameObject, flat ? "OnTriggerEnter2D" : "OnTriggerEnter", b);
					Notify (b.gameObject, flat ? "OnTriggerEnter2D" : "OnTriggerEnter", a);
				} else if (flat) {
					Notify (a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Notify (b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}

		static void Notify (GameObject target, string message, object other)
		{
			foreach (var m in target.components.OfType<MonoBehaviour> ().ToList ())
				if (target.activeInHierarchy)
					Call (m, message, other);
		}
	}
}
