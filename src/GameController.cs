/*
 * A persistent singleton that owns the game data, shared sprites, audio and scene loading, reached
 * by other scripts through the static controller field. Awake keeps the first instance across
 * scene loads and destroys later copies. Start builds the binary formatter and loads data, then
 * fires OnDataLoad so listeners can refresh. Scene changes start asynchronous loads. During loads
 * requested with a transition, OnGUI slides a cover texture over the screen.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

public class GameController : MonoBehaviour {

	public GameData gameData;
	public AudioClip[] audioClips;
	private BinaryFormatter bf;
	public static GameController controller = null;
	public Sprite[] rockSprites;
	public Sprite[] cliffSprites;
	public Sprite[] medalsSprites;
	private AsyncOperation async;
	public Texture2D texture;
	public event LoadEventHandler OnDataLoad;
	private float slideProgress;
	private bool transition;

	/// <summary>
	/// Limits what deserialization may create: GameData by its full name, and
	/// System.Collections.Generic types resolved in their own assembly. Any other type throws
	/// SerializationException, so the load fails.
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder {
		public override System.Type BindToType (string assemblyName, string typeName) {
			if (typeName == typeof (GameData).FullName) {
				return typeof (GameData);
			}
			if (typeName.StartsWith ("System.Collections.Generic.")) {
				return System.Type.GetType (typeName + ", " + assemblyName);
			}
			throw new SerializationException ("Unexpected type in save data: " + typeName);
		}
	}

	public void changeScene (string sceneName) {
		// A new load is ignored while an earlier one is still in progress.
		if (!isSceneLoading()) {
		slideProgress = 0;
		transition = false;
		async = SceneManager.LoadSceneAsync (sceneName);
		}
	}

	public void changeSceneWithTransition (string sceneName) {
		if (!isSceneLoading()) {
		slideProgress = 0;
		transition = true;
		async = SceneManager.LoadSceneAsync (sceneName);
		}
	}

	public void playLoop (int id) {
		// Restarts the loop only when the clip differs or has stopped. A sound value of 1 means
		// muted, so the clip is assigned without playing.
		if (GetComponent<AudioSource> ().clip != audioClips [id] || !GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().clip = audioClips [id];
			if (controller.gameData.getNumber ("sound") != 1) {
				GetComponent<AudioSource> ().Play ();
			}
			GetComponent<AudioSource> ().loop = true;
		}
	}

	public void playOnce (int id) {
		if (controller.gameData.getNumber ("sound") != 1) {
			GetComponent<AudioSource> ().PlayOneShot (audioClips [id]);
		}
	}

	public void stopAudio () {
		GetComponent<AudioSource> ().Stop ();
	}


	bool isSceneLoading () {
		// A null async means no load has been started yet.
		if (async != null && async.progress < 1) {
			return true;
		}
		return false;
	}

	void OnGUI() {
		if (async != null && !async.isDone && transition)
		{
			// Slides the texture up from the bottom over two seconds.
			slideProgress += Time.deltaTime*0.5f;
			if (slideProgress > 1) {
				slideProgress = 1f;
			}
			GUI.DrawTexture (new Rect(0, (1-slideProgress) * Screen.height, Screen.width, Screen.height), texture);
		}
	}


	// Update is called once per frame
	void Update () {
	}

	void Start () {
		bf = new BinaryFormatter ();
		bf.Binder = new SaveDataBinder ();
		LoadData ();
	}

	void Awake () {
		if (controller == null) {
			DontDestroyOnLoad (gameObject);
			controller = this;
		} else if (controller != this) {
			Destroy (gameObject);
		}
	}

	public void SaveData () {
		using FileStream file = File.Create (Application.persistentDataPath + "/data.bin");
		bf.Serialize (file, gameData);
		file.Close ();
	}

	public void LoadData () {
		if(File.Exists(Application.persistentDataPath+"/data.bin")) {
			using FileStream file = File.Open (Application.persistentDataPath+"/data.bin", FileMode.Open);
			gameData = (GameData)bf.Deserialize (file);
			file.Close ();
		} else {
			gameData = new GameData ();
		}
		if (OnDataLoad != null) {
			OnDataLoad ();
		}
	}
}
