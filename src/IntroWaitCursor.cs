using UnityEngine;

public class IntroWaitCursor : MonoBehaviour {

	public Vector3 rotateSpeeds = new Vector3(0f, 0f, -60f);

	void Awake() {
		// Sets the initial language from the device.
		GlobalVariance.gvPlatformLanguage = Application.systemLanguage;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rotateSpeeds * Time.smoothDeltaTime);
	}
}
