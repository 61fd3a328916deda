// Stand-in for Unity's event and UI modules (UnityEngine.Events, UnityEngine.UI): only the members
// this game's scripts call.
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { calls?.Invoke(); }
	}
}

namespace UnityEngine.UI {

	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}
}
