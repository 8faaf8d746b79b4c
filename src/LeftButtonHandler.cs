/*
 * VR toggle button that starts and stops the player's movement, showing sprite 0 while stopped and
 * sprite 1 while moving, in the current language.
 */
using UnityEngine;

public class LeftButtonHandler : VRUIButtonHandler {
	[SerializeField]
	private Sprite[] m_koreanSprites;
	[SerializeField]
	private Sprite[] m_englishSprites;
	[SerializeField]
	private SpaceManController m_player;
	
	private SpriteRenderer m_buttonImage;
	private bool m_isMove;
		
	private void Awake() {
		Init();
	}

	public override void Init() {
		base.Init();
		m_buttonImage = GetComponent<SpriteRenderer>();
		SetButtonImage();
	}

	public override void HandleSelectionComplete() {
		base.HandleSelectionComplete();
		// Each completed selection flips the flag, so the first starts movement and the second
		// stops it; the sprite and the player are then updated from the new value.
		m_isMove = !m_isMove;
		SetButtonImage();
		m_player.SetMove(m_isMove);
	}

	private void SetButtonImage() {
		if (m_isMove) {
			m_buttonImage.sprite = 
				GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprites[1] : m_englishSprites[1];
		} else {
			m_buttonImage.sprite = 
				GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprites[0] : m_englishSprites[0];
		}
	}
}
