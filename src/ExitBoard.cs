/*
 * Shows or hides an exit confirmation board made of four images and matches its board sprite to
 * the language MainManager broadcasts. It listens only while enabled, and Visible reports the last
 * value passed to ToggleExitBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitBoard : MonoBehaviour {
	[SerializeField]
	private Image m_boardImage;
	[SerializeField]
	private Image m_panelImage;
	[SerializeField]
	private Image m_yesButton;
	[SerializeField]
	private Image m_noButton;
	[SerializeField]
	private Sprite m_koreanBoardSprite;
	[SerializeField]
	private Sprite m_englishBoardSprite;

	private bool m_visible;

	public bool Visible {
		get {
			return m_visible;
		}
	}
	
	private void OnEnable() {
		MainManager.OnChangeLanguage += HandleChangeLanguage;
	}
	
	private void OnDisable() {
		MainManager.OnChangeLanguage -= HandleChangeLanguage;
	}
	
	private void HandleChangeLanguage(bool isKorean) {
		m_boardImage.overrideSprite = isKorean ? m_koreanBoardSprite : m_englishBoardSprite;
	}
	
	public void ToggleExitBoard(bool visible) {
		// Only the Image components are toggled, not the GameObject, so a hidden board stays
		// enabled and keeps receiving language changes.
		m_visible = m_noButton.enabled = m_yesButton.enabled = m_boardImage.enabled = m_panelImage.enabled = visible;
	}
}
