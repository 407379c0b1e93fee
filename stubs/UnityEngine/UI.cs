// Stand-in for Unity's UI buttons and images: a click (from the host) calls the listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action> ();
			public void AddListener (Action call) => listeners.Add (call);

			public void Invoke ()
			{
				foreach (var call in listeners.ToArray ())
					call ();
			}
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public Image image => GetComponent<Image> ();
	}
}
