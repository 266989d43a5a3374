// Stand-ins for the game engine's scene manager and for the ad service (neither is the real one):
// scenes are built by the builders the host registered; ads show nothing and report a result.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly List<AsyncOperation> pending = new List<AsyncOperation> ();
		public static string current { get; private set; }
		public static bool loading => pending.Count > 0;

		public static void Register (string name, Action build) {
			builders [name] = build;
		}

		public static void LoadScene (string sceneName) {
			pending.Add (new AsyncOperation { scene = sceneName, frame = -1 });
		}

		/// <summary>
		/// The scene is in, and the operation done, at the end of a later frame; loads asked for
		/// while one is under way follow it.
		/// </summary>
		public static AsyncOperation LoadSceneAsync (string sceneName) {
			var operation = new AsyncOperation { scene = sceneName, frame = Engine.frame };
			pending.Add (operation);
			return operation;
		}

		/// <summary>
		/// Destroys every object not kept across loads and builds the first pending scene.
		/// </summary>
		internal static void Finish () {
			if (pending.Count == 0 || pending [0].frame >= Engine.frame) {
				return;
			}
			var operation = pending [0];
			pending.RemoveAt (0);
			foreach (var o in Engine.objects.Where (o => !o.kept).ToList ()) {
				Object.Destroy (o);
			}
			Time.timeSinceLevelLoad = 0;
			current = operation.scene;
			builders [operation.scene] ();
			operation.progress = 1;
			operation.isDone = true;
		}
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// Always ready; records each placement shown and reports result, Finished unless a test sets
	/// another.
	/// </summary>
	public static class Advertisement {
		public static ShowResult result = ShowResult.Finished;
		public static readonly List<string> shown = new List<string> ();

		public static bool IsReady () => true;

		public static bool IsReady (string placementId) => true;

		public static void Show (string placementId) {
			Show (placementId, null);
		}

		public static void Show (string placementId, ShowOptions options) {
			shown.Add (placementId);
			options?.resultCallback?.Invoke (result);
		}
	}
}
