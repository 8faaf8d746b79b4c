/*
 * Main menu button whose serialized type picks its action. Start hides the main buttons and fades
 * out to the 02_OpeningMV scene; Help opens the help board and hides the main buttons. Pointer
 * down and up swap between the pressed and normal sprites for the current language.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MainButton : UIButton, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler {
	[SerializeField]
	private MainButtonType m_buttonType;
	[SerializeField]
	private HelpBoard m_helpBoard;
	[SerializeField]
	private MainManager m_mainManager;

	protected override void WorkButton() {
		ScreenFadeManager fadeManager = Camera.main.transform.GetComponent<ScreenFadeManager>();
		// Returning before base.WorkButton means no click sound plays and no action runs while a
		// fade is in progress.
		if (fadeManager.GetIsFading())
			return;

		base.WorkButton();
		switch (m_buttonType) {
		case MainButtonType.Start:
			m_mainManager.ToggleMainButtons(false);
			fadeManager.FadeOut("02_OpeningMV");
			break;
		case MainButtonType.Help:
			m_helpBoard.ToggleHelpBoard(true);
			m_mainManager.ToggleMainButtons(false);
			break;
		// Button types other than Start and Help only play the click sound.
		default:
			break;
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		m_nowButtonState = ButtonState.Pressed;
		m_buttonImage.overrideSprite = 
			GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprites[(int)m_nowButtonState] : m_englishSprites[(int)m_nowButtonState];
	}

	public void OnPointerClick(PointerEventData eventData) {
		WorkButton();
	}

	public void OnPointerUp(PointerEventData eventData) {
		m_nowButtonState = ButtonState.Normal;
		m_buttonImage.overrideSprite =
		                   GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprites[(int)m_nowButtonState] : m_englishSprites[(int)m_nowButtonState];
	}
}
