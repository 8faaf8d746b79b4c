/*
 * Base for localized UI buttons: it finds the Image, tracks the button state, and on a MainManager
 * language broadcast shows the current state's sprite from the Korean or English array. WorkButton
 * plays the click sound and subclasses extend it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButton : MonoBehaviour {
	[SerializeField]
	protected Sprite[] m_koreanSprites;
	[SerializeField]
	protected Sprite[] m_englishSprites;
	[SerializeField]
	private AudioSource m_btnSound;

	protected Image m_buttonImage;
	protected ButtonState m_nowButtonState;

	private void Awake() {
		m_nowButtonState = ButtonState.Normal;
		m_buttonImage = GetComponent<Image>();
	}

	private void OnEnable() {
		MainManager.OnChangeLanguage += HandleChangeLanguage;
	}
	
	private void OnDisable() {
		MainManager.OnChangeLanguage -= HandleChangeLanguage;
	}
	
	/// <summary>
	/// It is subscribed only while enabled, so a button hidden by ToggleMainButtons misses
	/// broadcasts made while it is inactive.
	/// </summary>
	private void HandleChangeLanguage(bool isKorean) {
		m_buttonImage.overrideSprite = 
			isKorean ? m_koreanSprites[(int)m_nowButtonState] : m_englishSprites[(int)m_nowButtonState];
	}

	protected virtual void WorkButton() {
		m_btnSound.Play();
	}
}
