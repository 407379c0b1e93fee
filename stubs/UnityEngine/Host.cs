// Stand-in for the Unity player (the host): the scenes in build order, the frame loop with its
// messages, coroutines, invokes and destroys, and scene loading. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		/// <summary>
		/// Every frame advances exactly 0.02 seconds whatever real time it takes, unlike Unity,
		/// where deltaTime follows the real frame duration.
		/// </summary>
		public const float FrameTime = 0.02f;
		internal static List<GameObject> Objects = new List<GameObject> ();
		internal static List<MonoBehaviour> Scripts = new List<MonoBehaviour> ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject> ();
		static readonly List<Object> toDestroy = new List<Object> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(MonoBehaviour owner, string name, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool loading, endOfFrame;
		static object pendingLoad;
		internal static double time, unscaledTime;
		internal static int frameCount;
		public static bool QuitRequested;
		public static int LoadedLevel = -1;
		public static string LoadedLevelName = "";

		public static void AddScene (string name, Action build) => scenes.Add ((name, build));
		public static void Print (string line) => Console.WriteLine (line);

		/// <summary>Drops every object, the prefs and the clock, as a fresh start.</summary>
		public static void Reset ()
		{
			foreach (var g in Objects) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
			}
			Objects.Clear ();
			Scripts.Clear ();
			kept.Clear ();
			toDestroy.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			touching.Clear ();
			pendingLoad = null;
			QuitRequested = false;
			time = unscaledTime = 0;
			frameCount = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.DeleteAll ();
		}

		// ---- messages ----

		internal static object Call (MonoBehaviour target, string name, params object[] args)
		{
			var key = (target.GetType (), name);
			if (!methods.TryGetValue (key, out var method)) {
				for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name);
				methods [key] = method;
			}
			if (method == null)
				return null;
			try {
				return method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}

		static void Report (Exception e)
		{
			Print ("error: " + e.GetType ().Name + ": " + e.Message);
			Console.Error.WriteLine (e);
		}

		static bool Runnable (MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

		static List<GameObject> Subtree (GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				list.AddRange (list [i].transform.children.Select (t => t.gameObject));
			return list;
		}

		static List<MonoBehaviour> ScriptsOf (IEnumerable<GameObject> objects)
		{
			var set = new HashSet<GameObject> (objects);
			return Scripts.Where (m => set.Contains (m.gameObject)).ToList ();
		}

		/// <summary>Awake, then OnEnable, to the scripts on active objects that have not had them.</summary>
		static void Wake (List<MonoBehaviour> list)
		{
			foreach (var m in list)
				if (!m.awoken && !m.destroyed && m.gameObject.activeInHierarchy) {
					m.awoken = true;
					Call (m, "Awake");
				}
			foreach (var m in list)
				if (!m.enableSent && Runnable (m)) {
					m.enableSent = true;
					Call (m, "OnEnable");
				}
		}

		internal static void Awaken (GameObject root)
		{
			if (!loading)
				Wake (ScriptsOf (Subtree (root)));
		}

		internal static void Added (MonoBehaviour m)
		{
			if (!loading)
				Wake (new List<MonoBehaviour> { m });
		}

		internal static void SetActive (GameObject g, bool value)
		{
			if (g.activeSelfField == value)
				return;
			g.activeSelfField = value;
			if (loading)
				return;
			var list = ScriptsOf (Subtree (g));
			if (value) {
				Wake (list);
				// Activation plays every particle system in the subtree, unlike Unity, which plays
				// on activation only the systems set to play on awake.
				foreach (var effect in Subtree (g).Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<ParticleSystem> ()))
					effect.Play ();
				return;
			}
			foreach (var m in list)
				if (m.enableSent && !m.gameObject.activeInHierarchy) {
					m.enableSent = false;
					StopCoroutines (m, null);
					Call (m, "OnDisable");
				}
		}

		internal static void EnabledChanged (MonoBehaviour m)
		{
			if (loading || !m.gameObject.activeInHierarchy)
				return;
			if (m.enabled)
				Wake (new List<MonoBehaviour> { m });
			else if (m.enableSent) {
				m.enableSent = false;
				Call (m, "OnDisable");
			}
		}

		// ---- destroy and scenes ----

		internal static void Destroy (Object obj)
		{
			if (obj)
				toDestroy.Add (obj);
		}

		internal static void Keep (Object target)
		{
			Transform t = (target as GameObject)?.transform ?? ((Component)target).transform;
			while (t.parent != null)
				t = t.parent;
			kept.Add (t.gameObject);
		}

		/// <summary>
		/// Destroying marks the objects and removes them without sending OnDisable or OnDestroy,
		/// unlike Unity, which sends both to each script it destroys.
		/// </summary>
		static void DestroyNow (Object obj)
		{
			if (!obj)
				return;
			if (!(obj is GameObject g)) {
				obj.destroyed = true;
				if (obj is Component c)
					c.gameObject.components.Remove (c);
				Scripts.Remove (obj as MonoBehaviour);
				return;
			}
			g.transform.parent?.children.Remove (g.transform);
			foreach (var o in Subtree (g)) {
				o.destroyed = true;
				foreach (var c in o.components)
					c.destroyed = true;
				kept.Remove (o);
			}
			Objects.RemoveAll (o => o.destroyed);
			Scripts.RemoveAll (m => m.destroyed);
		}

		internal static void RequestLoad (object level) => pendingLoad = level;

		/// <summary>
		/// Destroys all but the kept roots, builds the scene, sends its first messages and runs its first
		/// frame: as in the engine, no input reaches a scene before its Start messages.
		/// </summary>
		public static void LoadLevel (object level)
		{
			int index = level is int i ? i : scenes.FindIndex (s => s.name == (string)level);
			if (index < 0 || index >= scenes.Count) {
				Print ("error: no scene " + level + " in the build list");
				return;
			}
			foreach (var g in Objects.Where (g => g.transform.parent == null && !kept.Contains (g)).ToList ())
				DestroyNow (g);
			LoadedLevel = index;
			LoadedLevelName = scenes [index].name;
			Print ("scene: " + LoadedLevelName);
			int first = Objects.Count;
			loading = true;
			try {
				scenes [index].build ();
			} finally {
				loading = false;
			}
			Wake (ScriptsOf (Objects.Skip (first)));
			DestroyPending ();
			foreach (var m in Scripts.ToList ())
				if (!m.destroyed && m.gameObject.activeInHierarchy)
					Call (m, "OnLevelWasLoaded", index);
			Frame ();
		}

		static void DestroyPending ()
		{
			var list = toDestroy.ToList ();
			toDestroy.Clear ();
			foreach (var o in list)
				DestroyNow (o);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			if (routine != null) {
				coroutines.Add (c);
				Advance (c);
			}
			return c;
		}

		static void Advance (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			if (!more || c.stopped) {
				c.stopped = true;
				coroutines.Remove (c);
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frameCount;
			if (c.wait is WaitForSeconds w)
				c.due = time + w.seconds;
			if (c.wait is WaitForEndOfFrame && !endOfFrame)
				c.frame--;
		}

		static bool Due (Coroutine c)
		{
			if (c.wait is WaitForEndOfFrame || endOfFrame)
				return c.wait is WaitForEndOfFrame && endOfFrame && frameCount > c.frame;
			return frameCount > c.frame && (!(c.wait is WaitForSeconds) || time + 1e-6 >= c.due);
		}

		static void RunCoroutines ()
		{
			foreach (var c in coroutines.ToList ())
				if (!c.stopped && !c.owner.destroyed && Due (c))
					Advance (c);
			coroutines.RemoveAll (c => c.stopped || c.owner.destroyed);
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name)
		{
			foreach (var c in coroutines)
				if (ReferenceEquals (c.owner, owner) && (name == null || c.name == name))
					c.stopped = true;
		}

		internal static void Invoke (MonoBehaviour owner, string name, float delay) => invokes.Add ((owner, name, time + delay, frameCount));

		internal static void CancelInvoke (MonoBehaviour owner, string name) =>
			invokes.RemoveAll (i => ReferenceEquals (i.owner, owner) && i.name == name);

		internal static bool IsInvoking (MonoBehaviour owner, string name) =>
			invokes.Any (i => ReferenceEquals (i.owner, owner) && i.name == name);

		static void RunInvokes ()
		{
			invokes.RemoveAll (i => i.owner.destroyed);
			foreach (var i in invokes.Where (i => i.frame < frameCount && time + 1e-6 >= i.due).OrderBy (i => i.due).ToList ())
				if (invokes.Remove (i))
					Call (i.owner, i.name);
		}

		// ---- the frame ----

		/// <summary>One frame; input is the host's input of this frame, given after physics and before Start and Update.</summary>
		public static void Frame (Action input = null)
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			unscaledTime += FrameTime;
			// Runs one physics step per frame while time runs, unlike Unity, which runs as many
			// fixed steps as the elapsed scaled time calls for, possibly none or several.
			if (Time.timeScale > 0)
				PhysicsStep ();
			input?.Invoke ();
			var list = Scripts.ToList ();
			foreach (var m in list)
				if (!m.started && Runnable (m)) {
					m.started = true;
					if (Call (m, "Start") is IEnumerator routine)
						StartCoroutine (m, routine, null);
				}
			foreach (var m in list)
				if (m.started && Runnable (m))
					Call (m, "Update");
			RunInvokes ();
			RunCoroutines ();
			endOfFrame = true;
			RunCoroutines ();
			endOfFrame = false;
			DestroyPending ();
			Input.EndFrame ();
			if (pendingLoad != null) {
				var level = pendingLoad;
				pendingLoad = null;
				LoadLevel (level);
			}
		}
	}
}
