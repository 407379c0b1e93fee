// Stand-in for a player's hands on the Unity player: the host's typed commands (click, drag, key,
// wait, show, quit), read one a line; each runs its frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class Host
	{
		public static GameObject Find (string name) => Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		static bool Reachable (GameObject g)
		{
			var colliders = g.components.Where (c => c is Collider || c is Collider2D).ToList ();
			var button = g.GetComponent<Button> ();
			return (colliders.Count == 0 || colliders.Any (Enabled)) && (button == null || button.interactable);
		}

		static GameObject Target (string name)
		{
			var g = Find (name);
			if (g == null)
				Print ("no active object named " + name);
			else if (!Reachable (g))
				Print (name + " is off");
			else
				return g;
			Frame ();
			return null;
		}

		static Vector3 ScreenPosition (GameObject g) => Camera.main?.WorldToScreenPoint (g.transform.position) ?? Vector3.zero;

		static void Mouse (GameObject g, string message)
		{
			foreach (var m in g.components.OfType<MonoBehaviour> ().ToList ())
				Call (m, message);
		}

		/// <summary>A tap: OnMouseDown and OnMouseUp to the object's scripts, then its button's listeners.</summary>
		public static bool Click (string name)
		{
			var g = Target (name);
			if (g == null)
				return false;
			// Unlike Unity, which sends OnMouseDown and OnMouseUp only when a ray from the camera
			// hits the object's collider, this sends them to the named object whether or not it
			// has a collider or is covered. It also invokes the button's onClick directly, with no
			// event system or canvas.
			Frame (() => {
				Input.mousePosition = ScreenPosition (g);
				Mouse (g, "OnMouseDown");
				Mouse (g, "OnMouseUp");
				g.GetComponent<Button> ()?.onClick.Invoke ();
			});
			return true;
		}

		/// <summary>Press on the object, move over 10 frames to world point (x, y), release.</summary>
		public static bool Drag (string name, float x, float y)
		{
			var g = Target (name);
			if (g == null)
				return false;
			Vector3 start = ScreenPosition (g), end = Camera.main.WorldToScreenPoint (new Vector3 (x, y, g.transform.position.z));
			Frame (() => {
				Input.mousePosition = start;
				Mouse (g, "OnMouseDown");
			});
			for (int i = 1; i <= 10; i++) {
				Vector3 at = Vector3.Lerp (start, end, i / 10f);
				Frame (() => {
					Input.mousePosition = at;
					Mouse (g, "OnMouseDrag");
				});
			}
			Frame (() => Mouse (g, "OnMouseUp"));
			return true;
		}

		/// <summary>The key is down in one frame and up in the next.</summary>
		public static void Key (KeyCode key)
		{
			Frame (() => Input.Press (key));
			Frame (() => Input.Release (key));
		}

		/// <summary>Runs frames for that much unscaled time.</summary>
		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0 && !QuitRequested; i--)
				Frame ();
		}

		public static void Show ()
		{
			foreach (var g in Objects.Where (g => g.transform.parent == null).ToList ())
				Show (g, "");
		}

		static void Show (GameObject g, string indent)
		{
			if (!g.activeSelf)
				return;
			var p = g.transform.position;
			string line = string.Format (CultureInfo.InvariantCulture, "{0}{1} {2:0.##} {3:0.##}", indent, g.name, p.x, p.y);
			if (g.GetComponent<TextMesh> () is TextMesh text)
				line += " \"" + text.text + "\"";
			if (g.GetComponent<Button> () != null)
				line += Reachable (g) ? " [on]" : " [off]";
			if (g.GetComponent<Renderer> () is Renderer r && !r.enabled)
				line += " (hidden)";
			Print (line);
			foreach (var child in g.transform.children.ToList ())
				Show (child.gameObject, indent + "  ");
		}

		/// <summary>Loads scene 0, then runs one command a line until quit or the end of input.</summary>
		public static void Run (TextReader input)
		{
			LoadLevel (0);
			string line;
			while (!QuitRequested && (line = input.ReadLine ()) != null)
				Command (line);
		}

		public static void Command (string line)
		{
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = string.Join (" ", w.Skip (1));
			var inv = CultureInfo.InvariantCulture;
			float x = 0, y = 0;
			switch (w.FirstOrDefault ()) {
			case null:
				return;
			case "click" when w.Length > 1:
				Click (rest);
				return;
			case "drag" when w.Length > 3 && float.TryParse (w [w.Length - 2], NumberStyles.Float, inv, out x)
			                 && float.TryParse (w [w.Length - 1], NumberStyles.Float, inv, out y):
				Drag (string.Join (" ", w.Skip (1).Take (w.Length - 3)), x, y);
				return;
			case "key" when w.Length == 2 && Enum.TryParse (w [1], out KeyCode key) && Enum.IsDefined (key) && key != KeyCode.None:
				Key (key);
				return;
			case "wait" when w.Length == 2 && float.TryParse (w [1], NumberStyles.Float, inv, out x) && x >= 0:
				Wait (x);
				return;
			case "show" when w.Length == 1:
				Frame ();
				Show ();
				return;
			case "quit":
				QuitRequested = true;
				return;
			default:
				Print ("unknown command: " + line.Trim () + " (click NAME, drag NAME X Y, key KEY, wait SECONDS, show, quit)");
				break;
			}
			Frame ();
		}
	}
}
