using UnityEngine;

public class RotateScript : MonoBehaviour {

	public Vector3 rotateSpeeds = new Vector3 (0f, 0f, -60f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per second on each axis, scaled by the smoothed frame time.
		transform.Rotate (rotateSpeeds*Time.smoothDeltaTime);
	}
}
