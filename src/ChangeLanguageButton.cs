/*
 * On click, switches the global language between Korean and English and has the main manager
 * broadcast the change; clicks are ignored while the main camera's fade runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeLanguageButton : UIButton, IPointerUpHandler, IPointerClickHandler {
	[SerializeField]
	private MainManager m_mainManager;

	protected override void WorkButton() {
		if(Camera.main.transform.GetComponent<ScreenFadeManager>().GetIsFading())
			return;

		base.WorkButton();
		GlobalVariance.gvPlatformLanguage =
			GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? SystemLanguage.English : SystemLanguage.Korean;
		m_mainManager.ChangeLanguage();
	}

	public void OnPointerClick(PointerEventData eventData) {
		WorkButton();
	}

	/// <summary>
	/// Restores the normal sprite, index 0, for the current language; this class sets no pressed
	/// sprite because it has no pointer-down handler.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData) {
		m_nowButtonState = ButtonState.Normal;
		m_buttonImage.overrideSprite = 
			GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprites[0] : m_englishSprites[0];
	}
}
