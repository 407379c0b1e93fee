// Stand-in for Unity's rendering, sound, camera, input, time and application services: nothing is
// drawn or heard; a played sound prints "sound: <clip>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		public Material () { }
		public Material (Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Format and mipmap are ignored here, unlike Unity.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : this (width, height) { }
		/// <summary>
		/// Nothing is read here, so the texture gets no pixels; Unity copies the given screen
		/// rectangle into it.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material ();
		[NonSerialized] Material own;
		public Material material => own ?? (own = new Material (sharedMaterial));
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) => positions [index] = position;
		/// <summary>
		/// Widths are ignored here; Unity's SetWidth sets the line's start and end widths.
		/// </summary>
		public void SetWidth (float start, float end) { }
	}

	/// <summary>Plays when its object becomes active.</summary>
	[RequireComponent (typeof(Renderer))]
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () => isPlaying = true;

		public void Stop (bool withChildren)
		{
			isPlaying = false;
			if (withChildren)
				foreach (Transform child in transform)
					child.GetComponent<ParticleSystem> ()?.Stop (true);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] double endsAt = -1;
		public bool isPlaying => Host.unscaledTime < endsAt;

		public void Play ()
		{
			if (clip == null)
				return;
			endsAt = Host.unscaledTime + clip.length;
			if (AudioListener.volume > 0)
				Host.Print ("sound: " + clip.name);
		}

		public void Stop () => endsAt = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (var g in Host.Objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera> () is Camera c)
						return c;
				return null;
			}
		}

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / HalfWidth * Screen.width / 2 + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) =>
			ViewportToWorldPoint (new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z));

		public Vector3 ViewportToWorldPoint (Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (v.x * 2 - 1) * HalfWidth, c.y + (v.y * 2 - 1) * orthographicSize, c.z + v.z);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here; Unity reports the current screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public enum KeyCode { None, Escape, Alpha0, Alpha1, Alpha2, Alpha3 }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetKeyUp (KeyCode key) => up.Contains (key);
		internal static void Press (KeyCode key) => down.Add (key);
		internal static void Release (KeyCode key) => up.Add (key);

		internal static void EndFrame ()
		{
			down.Clear ();
			up.Clear ();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Debug
	{
		/// <summary>
		/// Always true here; Unity gives true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static void Log (object message) => Host.Print (message?.ToString ());
	}

	public static class Application
	{
		public static int loadedLevel => Host.LoadedLevel;
		public static string loadedLevelName => Host.LoadedLevelName;
		public static void LoadLevel (int index) => Host.RequestLoad (index);
		public static void LoadLevel (string name) => Host.RequestLoad (name);

		public static void Quit ()
		{
			Host.Print ("quit");
			Host.QuitRequested = true;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type Type;
		public RequireComponent (Type type) { Type = type; }
	}

	public class HideInInspector : Attribute { }

	public class ContextMenu : Attribute
	{
		public ContextMenu (string itemName) { }
	}
}
