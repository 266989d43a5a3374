// Stand-in for the game engine (not the engine itself): objects, components, messages, coroutines
// and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Base of every engine object and asset.
	/// </summary>
	public class Object {
		public string name;

		/// <summary>
		/// A running clone of a template, with copies of its components and their field values.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			var clone = new GameObject (original.name) { tag = original.tag };
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.rotation = original.transform.rotation;
			foreach (var c in original.components.Skip (1)) {
				clone.Add ((Component)c.Copy ());
			}
			return clone;
		}

		/// <summary>
		/// Removes the object and its children at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			foreach (var o in Engine.objects.Where (o => o.IsUnder ((GameObject)obj))) {
				o.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (Object obj) {
			((GameObject)obj).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, destroyed;

		/// <summary>
		/// An object of the loaded scene, or with prefab a template that never runs itself.
		/// </summary>
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (!prefab) {
				Engine.objects.Add (this);
			}
		}

		/// <summary>
		/// Active only when its parents are too.
		/// </summary>
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () => (T)Add (new T ());

		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			if (Engine.objects.Contains (this)) {
				Engine.Call (c, "Awake");
			}
			return c;
		}

		/// <summary>
		/// Calls the named method, public or not, on every script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (c, methodName, value);
			}
		}

		internal bool IsUnder (GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.IsUnder (root));
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		internal object Copy () => MemberwiseClone ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)> ();

		public static void print (object message) {
			Debug.Log (message);
		}

		/// <summary>
		/// Runs the named method's iterator up to its first yield, then each frame as it asks.
		/// </summary>
		public void StartCoroutine (string methodName) {
			var routine = (IEnumerator)GetType ().GetMethod (methodName, Engine.AnyInstance).Invoke (this, null);
			// A new list, since a clone starts out sharing its template's.
			coroutines = coroutines.Append ((routine, 0f)).ToList ();
			Engine.Resume (this, routine);
		}

		public void StopAllCoroutines () {
			coroutines = new List<(IEnumerator, float)> ();
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Position follows the parent; rotation turns the object's own axes.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Transform parent;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler (eulers);
		}
	}

	/// <summary>
	/// The frame loop: Start, Update, coroutines, 2D triggers, OnGUI, scene loads, then destroys.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static int frame;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static void Frame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			foreach (var b in Live ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in Live ().Where (b => b.started)) {
				Call (b, "Update");
			}
			foreach (var b in Live ()) {
				foreach (var c in b.coroutines.Where (c => c.resumeAt <= Time.time).ToList ()) {
					Resume (b, c.routine);
				}
			}
			Triggers ();
			foreach (var b in Live ()) {
				Call (b, "OnGUI");
			}
			SceneManagement.SceneManager.Finish ();
			foreach (var o in objects.Where (o => o.destroyed).ToList ()) {
				foreach (var b in o.components.OfType<MonoBehaviour> ()) {
					Call (b, "OnDestroy");
				}
				objects.Remove (o);
			}
			Input.touches.Clear ();
		}

		static List<MonoBehaviour> Live () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();

		/// <summary>
		/// Sends OnTriggerEnter2D to both objects of each pair of colliders that began to overlap.
		/// </summary>
		static void Triggers () {
			var colliders = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider2D> ()).Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					Bounds p = a.bounds, q = b.bounds;
					if (Math.Abs (p.center.x - q.center.x) * 2 < p.size.x + q.size.x && Math.Abs (p.center.y - q.center.y) * 2 < p.size.y + q.size.y) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							a.gameObject.SendMessage ("OnTriggerEnter2D", b);
							b.gameObject.SendMessage ("OnTriggerEnter2D", a);
						}
					}
				}
			}
			touching = now;
		}

		internal static void Resume (MonoBehaviour b, IEnumerator routine) {
			int i = b.coroutines.FindIndex (c => c.routine == routine);
			if (i < 0) {
				return;
			}
			if (!routine.MoveNext ()) {
				b.coroutines.RemoveAt (i);
			} else {
				b.coroutines [i] = (routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0));
			}
		}

		/// <summary>
		/// Calls a script's method by name, as the engine does; an exception is logged, not thrown.
		/// </summary>
		internal static void Call (Component c, string methodName, object value = null) {
			var m = c.GetType ().GetMethod (methodName, AnyInstance);
			if (m == null) {
				return;
			}
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}
}
