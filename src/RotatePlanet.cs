using UnityEngine;

public class RotatePlanet : MonoBehaviour {

	public float _speed = 1f;
	public bool _clockwise = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per second around local z; the flag only flips the sign.
		transform.Rotate (0f, 0f, Time.deltaTime * _speed * (_clockwise ? 1 : -1));
	}
}
