/*
 * Yes/no button on the exit board: yes quits the application and no hides the board; both play the
 * click sound through the base class. Pointer down and up swap between the pressed and normal
 * sprites for the current language.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitBoardButton : UIButton, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler {
	[SerializeField]
	private bool m_isYes;
	[SerializeField]
	private ExitBoard m_exitBoard;
	
	protected override void WorkButton() {
		base.WorkButton();
		if (m_isYes) {
			Application.Quit();
		} else {
			m_exitBoard.ToggleExitBoard(false);
		}
	}	
	
	public void OnPointerDown(PointerEventData eventData) {
		m_nowButtonState = ButtonState.Pressed;
		// The button state is cast to an index, so each sprite array needs an entry for every
		// state used here.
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
