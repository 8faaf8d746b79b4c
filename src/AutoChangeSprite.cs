/*
 * Picks the Korean or English sprite once, in Awake, from the global platform language; later
 * language changes do not update it.
 */
using UnityEngine;

public class AutoChangeSprite : MonoBehaviour {
	[SerializeField]
	private Sprite m_koreanSprite;
	[SerializeField]
	private Sprite m_englishSprite;

	private SpriteRenderer m_spriteRender;

	private void Awake() {
		m_spriteRender = GetComponent<SpriteRenderer>();
		m_spriteRender.sprite = 
			GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprite : m_englishSprite;
	}
}
