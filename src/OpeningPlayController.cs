/*
 * Plays the opening warp: StartOpening starts the attached Animation, the teleport sound, the
 * character's Warp trigger and the particle effect. LoadNextScene fades out to 03_Sun through the
 * ScreenFadeManager on the same object.
 */
using UnityEngine;

public class OpeningPlayController : MonoBehaviour {
	[SerializeField]
	private ParticleSystem m_moveParticle;
	[SerializeField]
	private AudioSource m_teleportSound;
	public Animator m_charAni;

	private Animation m_animation;

	public void StartOpening() {
		m_animation = GetComponent<Animation>();
		m_animation.Play();		
		m_teleportSound.Play();
		m_charAni.SetTrigger("Warp");
		m_moveParticle.gameObject.SetActive(true);
	}

	public void StopEffects() {
		// With looping off, the root and child particle systems finish their current cycle and
		// stop.
		m_moveParticle.loop = false;
		m_teleportSound.Stop();
		ParticleSystem[] particles = m_moveParticle.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particles.Length; ++i) {
			particles[i].loop = false;
		}
	}

	public void LoadNextScene() {
		ScreenFadeManager fadeManager = GetComponent<ScreenFadeManager>();
		StartCoroutine(fadeManager.WaitForFadeOut("03_Sun"));
	}
}
