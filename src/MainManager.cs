/*
 * Runs the main menu. On start it shows ads and broadcasts the current language through the static
 * OnChangeLanguage event, so subscribed UI swaps its sprites. It also toggles the exit board on
 * the Escape key and shows or hides the main buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour {
	[SerializeField]
	private GameObject[] m_buttons;
	[SerializeField]
	private ExitBoard m_exitBoard;

	public static event ChangeLanguageHandler OnChangeLanguage;

	private void Start() {
		GoogleAdmobController adController = GameObject.Find("GoogleAdmob").GetComponent<GoogleAdmobController>();
		adController.ShowADs();

		// Both branches raise the event with whether the language is Korean, just as
		// ChangeLanguage does; gvSetLanguage only selects which path does it.
		if (!GlobalVariance.gvSetLanguage) {
			if (GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean) {
				if (OnChangeLanguage != null)
					OnChangeLanguage(true);
			} else {
				if (OnChangeLanguage != null)
					OnChangeLanguage(false);
			}
		} else {
			ChangeLanguage();
		}
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape opens the board when it is hidden and closes it when it is shown, using the
			// board's own Visible flag.
			m_exitBoard.ToggleExitBoard(!m_exitBoard.Visible);
		}
	}

	public void ChangeLanguage() {
		bool isKorean = GlobalVariance.gvPlatformLanguage == SystemLanguage.Korean;
		if (OnChangeLanguage != null)
			OnChangeLanguage(isKorean);
	}

	public void ToggleMainButtons(bool visible) {
		for (int i = 0; i < m_buttons.Length; ++i) {
			m_buttons[i].SetActive(visible);
		}
	}

	public delegate void ChangeLanguageHandler(bool isKorean);
}
