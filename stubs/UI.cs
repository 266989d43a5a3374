// Stand-in for the game engine's UI and events (not the engine itself): fields the host reads,
// and buttons whose clicks the host invokes.
namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) {
			calls += call;
		}

		public void Invoke () {
			calls?.Invoke ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public readonly Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}
