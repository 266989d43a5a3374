/*
 * Each frame sets the camera rotation by interpolating from startRotation to endRotation with a
 * clamped 0.1-second lerp. shakeCamera captures the current rotation as the start and a
 * component-by-component copy of it as the end.
 */
using UnityEngine;

public class gameCameraScript : MonoBehaviour {

	private float lerpTime = 0.1f;
	private float currentLerpTime = 1f;
	private Quaternion startRotation;
	private Quaternion endRotation;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		currentLerpTime += Time.deltaTime;
		float perc = currentLerpTime / lerpTime;
		transform.rotation = Quaternion.Lerp (startRotation, endRotation, perc);
	}

	public void shakeCamera () {
		startRotation = transform.rotation;
		endRotation = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
	}
}
