/*
 * Close button for the help board: press shows the pressed sprite and plays a sound, release
 * restores the normal sprite, and a click shows the main buttons again and hides the help board.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CloseButton : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler {
	private Image m_buttonImage;
	[SerializeField]
	private Sprite m_normalSprite;
	[SerializeField]
	private Sprite m_pressedSprite;
	[SerializeField]
	private MainManager m_mainManager;
	[SerializeField]
	private AudioSource m_btnSound;

	private void Awake () {
		m_buttonImage = GetComponent<Image>();
	}
	
	public void OnPointerDown(PointerEventData eventData) {
		m_buttonImage.overrideSprite = m_pressedSprite;
		m_btnSound.Play();
	}

	public void OnPointerUp(PointerEventData eventData) {
		m_buttonImage.overrideSprite = m_normalSprite;
	}

	public void OnPointerClick(PointerEventData eventData) {
		m_mainManager.ToggleMainButtons(true);
		// GetComponentInParent searches this object and its ancestors, so the button must sit
		// under a HelpBoard.
		GetComponentInParent<HelpBoard>().ToggleHelpBoard(false);
	}
}
