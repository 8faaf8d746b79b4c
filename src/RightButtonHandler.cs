/*
 * VR button with two roles set in the inspector. As the exit button it shows a localized sprite
 * and, on selection, loads ads and fades back to 01_Main; otherwise it raises the static
 * OnTeleport event if anyone listens.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RightButtonHandler : VRUIButtonHandler {
	public static event System.Action OnTeleport;
	[SerializeField]
	private bool m_isExitButton;
	[SerializeField]
	private Sprite m_koreanSprite;
	[SerializeField]
	private Sprite m_englishSprite;
	[SerializeField]
	private SpriteRenderer m_buttonImage;

	private void Awake() {
		Init();
	}

	public override void Init() {
		base.Init();
		if (m_isExitButton) {
			m_buttonImage.sprite = 
					GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean ? m_koreanSprite : m_englishSprite;
		}
	}

	public override void HandleSelectionComplete() {
		base.HandleSelectionComplete();
		if (m_isExitButton) {
			// The ad and player camera objects are found by name on each selection, so both must
			// exist in the scene.
			GameObject.Find("GoogleAdmob").GetComponent<GoogleAdmobController>().LoadADs();
			GameObject.Find("Player_Camera").GetComponent<ScreenFadeManager>().FadeOut("01_Main");
		} else {
			if (OnTeleport != null)
				OnTeleport();
		}
	}
}
