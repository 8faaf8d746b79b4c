using System;
using UnityEngine;

/// <summary>
/// The gaze timer on the camera: fills while shown and, once full, raises OnSelectionComplete and
/// hides until shown again.
/// </summary>
public class VRSelectionRadial : MonoBehaviour {
	public event Action OnSelectionComplete;

	[SerializeField]
	private float m_selectionDuration = 2f;

	private bool m_isFilling;
	private float m_fillTime;

	public void Show() {
		m_isFilling = true;
		m_fillTime = 0;
	}

	public void Hide() {
		m_isFilling = false;
		m_fillTime = 0;
	}

	private void Update() {
		if (!m_isFilling)
			return;

		m_fillTime += Time.deltaTime;
		if (m_fillTime >= m_selectionDuration) {
			Hide();
			if (OnSelectionComplete != null)
				OnSelectionComplete();
		}
	}
}
