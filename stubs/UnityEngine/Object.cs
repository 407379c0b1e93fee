// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): plain C#, no graphics, driven by Host (the player loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		static bool Dead (Object o) => o is null || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Dead (o);

		public static void Destroy (Object obj) => Host.Destroy (obj);
		public static void DontDestroyOnLoad (Object target) => Host.Keep (target);
		public static T[] FindObjectsOfType<T> () where T : Object =>
			Host.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();

		public static T Instantiate<T> (T original) where T : Object
		{
			// Only a GameObject or a Component can be cloned here, and any other Object fails this
			// cast. Unity's Instantiate also copies objects such as materials.
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject clone = Clone (source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields (c, (Component)pair.Value, map);
			Host.Awaken (clone);
			return (T)map [original];
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate (original);
			Transform t = clone is GameObject g ? g.transform : ((Component)(object)clone).transform;
			t.position = position;
			t.localRotation = rotation;
			return clone;
		}

		static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject (source.name) { tag = source.tag };
			clone.activeSelf = source.activeSelf;
			map [source] = clone;
			map [source.transform] = clone.transform;
			clone.transform.parentField = parent;
			parent?.children.Add (clone.transform);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.localRotation = source.transform.localRotation;
			foreach (var c in source.components)
				if (!(c is Transform))
					map [c] = clone.Attach ((Component)Activator.CreateInstance (c.GetType ()));
			foreach (var child in source.transform.children)
				Clone (child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field not marked NonSerialized is copied, private ones included.
			// Unity copies only serialized fields, that is, public ones or those marked
			// SerializeField.
			for (Type t = from.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
						f.SetValue (to, Remap (f.GetValue (from), map));
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			switch (value) {
			case Object o:
				return map.TryGetValue (o, out var mapped) ? mapped : o;
			case Array a:
				var array = (Array)a.Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Remap (array.GetValue (i), map), i);
				return array;
			case IList list when value.GetType ().IsGenericType:
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (var item in list)
					copy.Add (Remap (item, map));
				return copy;
			default:
				return value;
			}
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelfField = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)Attach (new Transform ());
			Host.Objects.Add (this);
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour m)
				Host.Scripts.Add (m);
			return c;
		}

		public bool activeSelf { get => activeSelfField; internal set => activeSelfField = value; }
		public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => Host.SetActive (this, value);

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();
		internal Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		internal Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (r.Type) == null)
					AddComponent (r.Type);
			var c = Attach ((Component)Activator.CreateInstance (type));
			if (c is MonoBehaviour m)
				Host.Added (m);
			return c;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentField is null || parentField.destroyed ? null : parentField;
			set {
				Vector3 world = position;
				parentField?.children.Remove (this);
				parentField = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		public Vector3 position {
			// World position here adds the parent's scaled offset but ignores the parent's
			// rotation, which Unity applies; lossyScale likewise ignores rotation.
			get => parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition);
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3 (s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Transform GetChild (int index) => children [index];
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get => _enabled;
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour m)
					Host.EnabledChanged (m);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal object wait;
		internal double due;
		internal int frame;
		internal bool stopped;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine (IEnumerator routine) => Host.StartCoroutine (this, routine, null);
		public Coroutine StartCoroutine (string methodName) =>
			Host.StartCoroutine (this, (IEnumerator)Host.Call (this, methodName), methodName);
		public void StopCoroutine (string methodName) => Host.StopCoroutines (this, methodName);
		public void StopAllCoroutines () => Host.StopCoroutines (this, null);
		public void Invoke (string methodName, float time) => Host.Invoke (this, methodName, time);
		public void CancelInvoke (string methodName) => Host.CancelInvoke (this, methodName);
		public bool IsInvoking (string methodName) => Host.IsInvoking (this, methodName);
	}
}
