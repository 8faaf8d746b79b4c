/*
 * Shows an information sprite for the active planet, taken from the Inform_Display01 sprite sheet
 * in the current language.
 */
using UnityEngine;

public class InfomationDisplay : MonoBehaviour {
	private SpriteRenderer m_displayImage;
	private Sprite[] m_displaySprites;

	private void Awake() {
		m_displayImage = GetComponent<SpriteRenderer>();
		Sprite[] sprites = Resources.LoadAll<Sprite>("Inform_Display01");

		// The sheet is split in half, English first and Korean second; e.g. 10 sprites give 5 per
		// language, and Korean uses indices 5 to 9.
		m_displaySprites = new Sprite[sprites.Length / 2];
		for (int i = 0; i < m_displaySprites.Length; ++i) {
			if (GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean) {
				m_displaySprites[i] = sprites[i + m_displaySprites.Length];
			} else {
				m_displaySprites[i] = sprites[i];
			}
		}
	}

	private void Start() {
		OnChangeDisplay(GlobalVariance.gvActivePlanet);
	}

	/// <summary>
	/// Type 0 leaves the sprite unchanged; type n shows entry n - 1.
	/// </summary>
	public void OnChangeDisplay(int type) {
		if (type == 0) {
			return;
		}

		m_displayImage.sprite = m_displaySprites[type - 1];
	}
}
