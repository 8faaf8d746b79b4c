/*
 * VR selection button: when selection completes, it stores its target planet index globally and
 * raises the static OnWarp event. The index is set only if something is subscribed, such as
 * SpaceManController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterPlanetWarp : VRUIButtonHandler {

	[SerializeField]
	int _toScene;

	public static event System.Action OnWarp;

	void Awake ()
	{
		m_interactive = GetComponent<VRInteractive> ();
		m_selectionRadial = Camera.main.GetComponent<VRSelectionRadial> ();
		// The button sound comes from a scene object named Btn_SD; Init runs after these fields
		// are set.
		m_btnSound = GameObject.Find ("Btn_SD").GetComponent<AudioSource> ();
		Init();
	}

	public override void HandleSelectionComplete() {
		base.HandleSelectionComplete();
		if (OnWarp != null) {
			GlobalVariance.gvActivePlanet = _toScene;
			OnWarp();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
