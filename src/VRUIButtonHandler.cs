using UnityEngine;

/// <summary>
/// Base of the gaze buttons: gazing at the button fills the radial, and a full radial selects the
/// button being gazed at. Subclasses call Init from Awake.
/// </summary>
public class VRUIButtonHandler : MonoBehaviour {
	[SerializeField]
	protected VRInteractive m_interactive;
	[SerializeField]
	protected VRSelectionRadial m_selectionRadial;
	[SerializeField]
	protected AudioSource m_btnSound;

	private bool m_isGazeOver;

	public virtual void Init() {
		m_interactive.OnOver += HandleOver;
		m_interactive.OnOut += HandleOut;
		m_selectionRadial.OnSelectionComplete += HandleRadialComplete;
	}

	private void HandleOver() {
		m_isGazeOver = true;
		m_selectionRadial.Show();
	}

	private void HandleOut() {
		m_isGazeOver = false;
		m_selectionRadial.Hide();
	}

	/// <summary>
	/// Every gaze button of a scene shares the one radial, so only the one gazed at acts.
	/// </summary>
	private void HandleRadialComplete() {
		if (m_isGazeOver)
			HandleSelectionComplete();
	}

	public virtual void HandleSelectionComplete() {
		m_btnSound.Play();
	}
}
