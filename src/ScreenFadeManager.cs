/*
 * Fades the screen to and from white by changing the alpha of the shared material CameraFadeInOut
 * draws, and can load a scene once fully faded out. m_isFading marks a fade in progress: FadeIn
 * and FadeOut ignore calls during one, and buttons read it to block input. In scene 0 the screen
 * fades in, holds, then fades out to 01_Main.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScreenFadeManager : MonoBehaviour {
	public Material m_FadeMaterial;
	public float m_fadeTime = 0.5f;
	public float m_fadeWaitTime = 2f;
	private bool m_isFading;

	private void Awake() {
		m_isFading = false;
		// Starting opaque white hides the scene until the fade-in coroutine runs.
		m_FadeMaterial.color = Color.white;

		if (SceneManager.GetActiveScene().buildIndex == 0)
			FadeIn(true, "01_Main");
		else
			FadeIn();
	}

	public bool GetIsFading() {
		return m_isFading;
	}

	public void FadeIn(bool startFadeOut = false, string changeSceneName = null) {
		if (m_isFading)
			return;

		m_FadeMaterial.color = Color.white;
		StartCoroutine(WaitForFadeIn(startFadeOut, changeSceneName));
	}

	public void FadeOut(string changeSceneName = null) {
		if (m_isFading)
			return;

		m_FadeMaterial.color = new Color(1f, 1f, 1f, 0f);
		StartCoroutine(WaitForFadeOut(changeSceneName));
	}

	/// <summary>
	/// The WaitFor coroutines wait out any running fade instead of dropping the request;
	/// OpeningPlayController calls WaitForFadeOut directly.
	/// </summary>
	public IEnumerator WaitForFadeIn(bool startFadeOut = false, string changeSceneName = null) {
		while(m_isFading) {
			yield return null;
		}
		yield return StartCoroutine(FadeInUpdate(startFadeOut, changeSceneName));
	}

	public IEnumerator WaitForFadeOut(string changeSceneName = null) {
		while(m_isFading) {
			yield return null;
		}
		yield return StartCoroutine(FadeOutUpdate(changeSceneName));
	}

	private IEnumerator FadeInUpdate(bool startFadeOut = false, string changeSceneName = null) {
		m_isFading = true;
		// The screen holds full white for half a second first; m_isFading is already set, so
		// buttons stay blocked.
		yield return new WaitForSeconds(0.5f);
		float elapsedTime = 0;
		Color nowFadeColor = Color.white;

		while(elapsedTime < m_fadeTime) {
			yield return new WaitForEndOfFrame();
			elapsedTime += Time.deltaTime;
			// Alpha falls linearly; e.g. with m_fadeTime 0.5, it is 0.5 after 0.25 seconds.
			nowFadeColor.a = 1 - Mathf.Clamp01(elapsedTime / m_fadeTime);
			m_FadeMaterial.color = nowFadeColor;
		}

		nowFadeColor.a = 0;
		m_FadeMaterial.color = nowFadeColor;

		if (startFadeOut) {
			// When chaining, m_isFading stays true through the wait until the fade-out clears it.
			yield return new WaitForSeconds(m_fadeWaitTime);
			StartCoroutine(FadeOutUpdate(changeSceneName));
		} else {
			yield return new WaitForEndOfFrame();
			m_isFading = false;
		}
	}

	private IEnumerator FadeOutUpdate(string changeSceneName = null) {
		m_isFading = true;
		float elapsedTime = 0;
		Color nowFadeColor = Color.white;

		while(elapsedTime < m_fadeTime) {
			yield return new WaitForEndOfFrame();
			elapsedTime += Time.deltaTime;
			nowFadeColor.a = Mathf.Clamp01(elapsedTime / m_fadeTime);
			m_FadeMaterial.color = nowFadeColor;
		}

		nowFadeColor.a = 1;
		m_FadeMaterial.color = nowFadeColor;
		m_isFading = false;


		// A null name only fades out, leaving the screen white.
		if (changeSceneName != null) {
			SceneManager.LoadScene(changeSceneName);
		}
	}
}
