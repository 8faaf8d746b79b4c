/*
 * VR button in the opening scene. On selection it either plays the opening sequence through the
 * OpeningPlayController on the fade manager's object or fades straight to 03_Sun, and in both
 * cases it hides the help board.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningButtonHandler : VRUIButtonHandler {
	[SerializeField]
	private ScreenFadeManager m_fadeManager;
	[SerializeField]
	private GameObject m_helpBoard;
	[SerializeField]
	private bool m_isShowMovie;
	
	private OpeningPlayController m_playerCtrl;

	private void Awake() {
		Init();
	}

	public override void Init() {
		base.Init();
		m_playerCtrl = m_fadeManager.GetComponent<OpeningPlayController>();
	}

	public override void HandleSelectionComplete() {
		base.HandleSelectionComplete();

		if (m_isShowMovie) {
			m_playerCtrl.StartOpening();
		} else {
			m_fadeManager.FadeOut("03_Sun");
		}

		m_helpBoard.SetActive(false);
	}
}
