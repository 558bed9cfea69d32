// Stand-in for the Unity engine: the two engine-UI components the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) {
				listeners.Add(call);
			}

			public void Invoke() {
				foreach (Action call in listeners.ToArray()) {
					call();
				}
			}
		}
	}
}
