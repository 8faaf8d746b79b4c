/*
 * Shows or hides the help image and its close button together, and swaps the help sprite when
 * MainManager broadcasts a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpBoard : MonoBehaviour {
	[SerializeField]
	private Image m_helpboard;
	[SerializeField]
	private Image m_closeButton;
	[SerializeField]
	private Sprite m_koreanSprite;
	[SerializeField]
	private Sprite m_englishSprite;

	private void OnEnable() {
		MainManager.OnChangeLanguage += HandleChangeLanguage;
	}

	private void OnDisable() {
		MainManager.OnChangeLanguage -= HandleChangeLanguage;
	}

	private void HandleChangeLanguage(bool isKorean) {
		m_helpboard.overrideSprite = isKorean ? m_koreanSprite : m_englishSprite;
	}

	public void ToggleHelpBoard(bool visible) {
		// Hiding disables only the images, so the object still receives language events.
		m_helpboard.enabled = m_closeButton.enabled = visible;
	}
}
