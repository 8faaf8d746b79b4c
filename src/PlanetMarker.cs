/*
 * Places a language-specific label near a planet. On start it points the marker along the
 * player-to-planet direction, scales it by the square root of distance and moves it along that
 * path. Each frame it hides the canvas when the planet lies outside half the main camera's field
 * of view.
 */
using UnityEngine;

public class PlanetMarker : MonoBehaviour {

	Transform _player;
	GameObject _markerEN;
	GameObject _markerKR;

	void Awake ()
	{
		Transform c = transform.FindChild ("Canvas");
		_markerEN = c.FindChild("Text_En").gameObject;
		_markerKR = c.FindChild ("Text_Kr").gameObject;
		bool isKR = GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean;
		_markerEN.SetActive (!isKR);
		_markerKR.SetActive (isKR);
	}

	// Use this for initialization
	void Start () {

		_player = GameObject.Find ("Player_Camera").transform.FindChild ("Head");
		
		Vector3 dir = transform.position - _player.position;
		// Markers farther than 50000 units are deactivated, which also stops Update.
		if (dir.magnitude > 50000) {
			gameObject.SetActive (false);
		}

		float s = dir.magnitude * 0.003f;
		
		transform.forward = dir.normalized;
		transform.Rotate (-90, 0, 0);
		// Example: at 10000 units s is 30, its square root about 5.48, so the scale grows by 5.48
		// and the marker moves 54.8 units on its local z.
		s = Mathf.Sqrt (s);
		transform.localScale *= s;

		transform.Translate (0, 0, s * 10);
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir = transform.position - _player.position;
		float angle = Vector3.Angle (_player.forward, dir);

		// fieldOfView is vertical, so a 60 degree view hides the label beyond 30 degrees from the
		// head's forward.
		if(angle > Camera.main.fieldOfView / 2)
			transform.FindChild ("Canvas").gameObject.SetActive (false);
		else
			transform.FindChild ("Canvas").gameObject.SetActive (true);

	}
}
