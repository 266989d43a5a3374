using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game in a new save folder as the host does; what the screen shows is read from the
/// host's own display.
/// </summary>
public abstract class GameTest {
	protected readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	protected GameTest () {
		Advertisement.result = ShowResult.Finished;
		Advertisement.shown.Clear ();
		Start ();
	}

	/// <summary>
	/// Ends what runs and starts the game again on the same save folder.
	/// </summary>
	protected void Start () {
		foreach (var o in Engine.objects) {
			UnityEngine.Object.Destroy (o);
		}
		Engine.Frame (0);
		GameController.controller = null;
		AudioSource.played.Clear ();
		GUI.drawn.Clear ();
		Host.Start (folder);
	}

	protected static GameData Data => GameController.controller.gameData;

	protected static string Scene => SceneManager.current;

	protected static void Load (string scene) {
		SceneManager.LoadScene (scene);
		Host.Do ("wait 0");
	}

	/// <summary>
	/// Taps the way onto the next row's rock, or with land false the way beside it; where both
	/// ways land it hops once more.
	/// </summary>
	protected static void Hop (bool land = true) {
		Vector3 p = GameObject.Find ("player").transform.position;
		bool Rock (int dx) => Engine.objects.Any (o => o.GetComponent<rockScript> () != null && Math.Abs (o.transform.position.x - p.x - dx) < 0.1f && Math.Abs (o.transform.position.y - p.y - 1) < 0.1f);
		if (!land && Rock (-1) && Rock (1)) {
			Host.Do ("left");
			Hop (false);
			return;
		}
		Host.Do (Rock (-1) == land ? "left" : "right");
	}
}
