// Stand-in for the game engine (not the engine itself): time, touches, screen, storage, assets,
// sprites, animation, audio, 2D colliders and immediate-mode drawing. Assets are blank named
// placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// The touches the host set for the next frame.
	/// </summary>
	public static class Input {
		public static readonly List<Touch> touches = new List<Touch> ();
		public static int touchCount => touches.Count;

		public static Touch GetTouch (int index) => touches [index];
	}

	public static class Application {
		public static string persistentDataPath { get; set; } = ".";
	}

	/// <summary>
	/// Whole numbers kept in prefs.txt in the save folder, so they last from one start to the next.
	/// </summary>
	public static class PlayerPrefs {
		static string file => Path.Combine (Application.persistentDataPath, "prefs.txt");

		static Dictionary<string, int> Read () => File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();

		public static int GetInt (string key) => Read ().TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) {
			var prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// The assets the host put at each path.
	/// </summary>
	public static class Resources {
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static Object Load (string path) => assets.TryGetValue (path, out var asset) ? asset : null;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class RuntimeAnimatorController : Object {
	}

	public class Sprite : Object {
		public Vector2 size = new Vector2 (1, 1);
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;

		/// <summary>
		/// The sprite's size scaled by the object's.
		/// </summary>
		public Bounds bounds => new Bounds (transform.position, Vector3.Scale (sprite.size, transform.lossyScale));
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) {
			integers [name] = value;
		}
	}

	/// <summary>
	/// Plays nothing aloud; keeps the names of the clips it starts for the host to show.
	/// </summary>
	public class AudioSource : Behaviour {
		public static readonly List<string> played = new List<string> ();
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			played.Add (clip.name);
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			played.Add (clip.name);
		}
	}

	public abstract class Collider2D : Behaviour {
		public abstract Bounds bounds { get; }
	}

	/// <summary>
	/// A trigger box; its bounds follow the object's position and scale.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		public override Bounds bounds => new Bounds (transform.position + Vector3.Scale (offset, transform.lossyScale), Vector3.Scale (size, transform.lossyScale));
	}

	/// <summary>
	/// Draws nothing; keeps what it was asked to draw.
	/// </summary>
	public static class GUI {
		public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)> ();

		public static void DrawTexture (Rect position, Texture image) {
			drawn.Add ((position, image));
		}
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal string scene;
		internal int frame;
	}
}
