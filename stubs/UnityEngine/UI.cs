// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and Button with its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { listeners.ForEach(call => call()); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
