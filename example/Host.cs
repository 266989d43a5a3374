using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host program: starts the game at the Menu scene and plays it from typed commands, one a
/// line: left, right, click NAME, wait SECONDS, quit.
/// </summary>
public static class Host {
	public const float Step = 0.02f;

	public static void Main (string[] args) {
		Start (args.Length > 0 ? args [0] : ".");
		Console.Write (Show ());
		string line;
		while ((line = Console.ReadLine ()) != null && Do (line)) {
			Console.Write (Show ());
		}
	}

	/// <summary>
	/// Sets the save folder, registers the scenes and loads the Menu.
	/// </summary>
	public static void Start (string folder) {
		Directory.CreateDirectory (folder);
		Application.persistentDataPath = folder;
		Scenes.Register ();
		SceneManager.LoadScene ("Menu");
		Settle ();
	}

	/// <summary>
	/// Carries out one command; false for quit.
	/// </summary>
	public static bool Do (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		switch (words [0]) {
		case "left":
		case "right":
			Hop (words [0] == "left");
			break;
		case "click":
			var button = words.Length > 1 ? GameObject.Find (words [1])?.GetComponent<Button> () : null;
			if (button == null) {
				Console.WriteLine ("no button: " + line);
				break;
			}
			button.onClick.Invoke ();
			Settle ();
			break;
		case "wait":
			if (words.Length < 2 || !float.TryParse (words [1], out float seconds)) {
				goto default;
			}
			for (float t = 0; t < seconds; t += Step) {
				Engine.Frame (Step);
			}
			Settle ();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
		return true;
	}

	/// <summary>
	/// A touch on that half of the screen, then frames until the hop has landed or the fall has
	/// led to the next scene.
	/// </summary>
	static void Hop (bool left) {
		Input.touches.Add (new Touch { phase = TouchPhase.Began, position = new Vector2 (Screen.width * (left ? 1 : 3) / 4, Screen.height / 2) });
		Transform player = GameObject.Find ("player")?.transform;
		Vector3 last;
		int frames = 0;
		do {
			last = player?.position ?? default;
			Engine.Frame (Step);
		} while (++frames < 10 || (player != null && player.position != last && !SceneManager.loading));
		Settle ();
	}

	/// <summary>
	/// Runs frames until no scene load is under way, then a tenth of a second in which a new
	/// scene starts.
	/// </summary>
	static void Settle () {
		do {
			Engine.Frame (Step);
		} while (SceneManager.loading);
		for (int i = 0; i < 5; i++) {
			Engine.Frame (Step);
		}
	}

	/// <summary>
	/// The scene's texts, visible images, buttons, the sounds since the last call and, in the
	/// game, the rows of rocks around the player.
	/// </summary>
	public static string Show () {
		var screen = new StringBuilder ("-- " + SceneManager.current + "\n");
		var live = Engine.objects.Where (o => o.activeInHierarchy).ToList ();
		foreach (var o in live) {
			var text = o.GetComponent<Text> ();
			if (text != null && text.enabled) {
				screen.AppendLine (o.name + ": " + text.text);
			}
			var image = o.GetComponent<Image> ();
			if (image != null && image.enabled && image.sprite != null && image.color.a > 0) {
				screen.AppendLine (o.name + ": [" + image.sprite.name + (image.fillAmount < 1 ? " " + (image.fillAmount * 100).ToString ("F0") + "%" : "") + "]");
			}
		}
		screen.AppendLine ("buttons: " + string.Join (" ", live.Where (o => o.GetComponent<Button> () != null).Select (o => o.name)));
		screen.AppendLine ("sounds: " + string.Join (" ", AudioSource.played));
		AudioSource.played.Clear ();
		var player = live.FirstOrDefault (o => o.name == "player");
		if (player != null) {
			screen.AppendLine ("character: " + player.GetComponent<Animator> ().runtimeAnimatorController?.name + "; P player, o rock, * gem rock, S spider");
			Vector3 p = player.transform.position;
			for (int dy = 3; dy >= -1; dy--) {
				screen.Append ("  ");
				for (int x = -2; x <= 2; x++) {
					var at = new Vector3 (x, Mathf.Ceil (p.y - 0.5f) + dy);
					bool Near (GameObject o) => Math.Abs (o.transform.position.x - at.x) < 0.5f && Math.Abs (o.transform.position.y - at.y) < 0.5f;
					var rock = live.FirstOrDefault (o => o.GetComponent<rockScript> () != null && Near (o));
					screen.Append (Near (player) ? 'P' : live.Any (o => o.GetComponent<SpiderScript> () != null && Near (o)) ? 'S' : rock == null ? '.' : rock.GetComponent<rockScript> ().hasGem ? '*' : 'o').Append (' ');
				}
				screen.AppendLine ();
			}
		}
		return screen.ToString ();
	}
}
