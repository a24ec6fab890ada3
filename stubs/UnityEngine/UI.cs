// Stand-in for Unity's UI (Image, Text, Button, ScrollRect) and UnityEvent: state only, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke() {
			foreach (UnityAction call in calls.ToArray()) Player.Run(() => call());
		}

		// For Instantiate: a listener on an object of the copied tree is bound to that object's copy.
		internal UnityEvent CopyFor(Dictionary<Object, Object> map) {
			var e = (UnityEvent)MemberwiseClone();
			e.calls = new List<UnityAction>();
			foreach (UnityAction call in calls) {
				Object target;
				e.calls.Add(call.Target is Object o && map.TryGetValue(o, out target)
					? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method)
					: call);
			}
			return e;
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent : Events.UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour {
		public bool vertical = true;
		public float decelerationRate = 0.135f;
	}
}
