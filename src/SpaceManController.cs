/*
 * Controls the player in a planet scene. It drives an animation named after the scene as the
 * travel path, paused until SetMove, and turns the character toward where the camera looks. On
 * teleport or warp events it plays effects and, after four seconds, fades to another planet scene.
 * Once a teleport starts, turning stops.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SpaceManController : MonoBehaviour {
	[SerializeField]
	private Animator m_avatar;
	[SerializeField]
	private Transform m_turnPoint;
	[SerializeField]
	private Transform m_charObject;
	[SerializeField]
	private GameObject m_teleportEffect;
	[SerializeField]
	private AudioSource m_teleportSound;
	[SerializeField]
	private float m_turnRatio = 1.0f;

	private bool m_isTeleport;
	private bool m_isMove;
	private bool m_isTurnStart;
	private bool m_isTurnRight;
	private bool m_isTurnLeft;
	private AnimationState _aniState;
	private Rigidbody m_rigidbody;
	private ScreenFadeManager m_fadeManager;
	
	private void Awake() {
		Animation animation = GetComponent<Animation>();
		// The Animation needs a clip named exactly like the active scene; speed 0 freezes it until
		// SetMove(true).
		_aniState = animation[SceneManager.GetActiveScene().name];
		_aniState.speed = 0;

		m_rigidbody = GetComponent<Rigidbody>();
		m_fadeManager = GetComponent<ScreenFadeManager>();

		// If the scene name is not in gvSceneNames, gvActivePlanet keeps its previous value.
		for (int i = 0; i < GlobalVariance.gvSceneNames.Length; ++i) {
			if (SceneManager.GetActiveScene().name.Equals(GlobalVariance.gvSceneNames[i])) {
				GlobalVariance.gvActivePlanet = i;
				break;
			}
		}		
	}

	private void OnEnable() {
		InterPlanetWarp.OnWarp += CastWarp;
		RightButtonHandler.OnTeleport += CastTeleport;
	}

	private void OnDisable() {
		InterPlanetWarp.OnWarp -= CastWarp;
		RightButtonHandler.OnTeleport -= CastTeleport;
	}

	public void SetMove(bool movement) {
		m_isMove = movement;
		_aniState.speed = m_isMove ? 1 : 0;
	}

	public void CastTeleport() {
		// Setting this flag stops CheckAngle in Update for the rest of the scene.
		m_isTeleport = true;
		m_avatar.SetTrigger("Warp");
		m_teleportSound.Play();
		m_teleportEffect.SetActive(true);
		StartCoroutine(WaitForTeleport());
	}

	public void CastWarp() {
		m_isTeleport = true;
		m_avatar.SetTrigger("Warp");
		m_teleportSound.Play();
		m_teleportEffect.SetActive(true);
		StartCoroutine(WaitForWarp());
	}

	private IEnumerator WaitForTeleport() {
		yield return new WaitForSeconds(4f);
		// Teleport advances to the next planet and wraps; e.g. with 5 names, index 4 goes to 0.
		GlobalVariance.gvActivePlanet = (GlobalVariance.gvActivePlanet + 1) % GlobalVariance.gvSceneNames.Length;
		m_fadeManager.FadeOut(GlobalVariance.gvSceneNames[GlobalVariance.gvActivePlanet]);
	}

	private IEnumerator WaitForWarp() {
		yield return new WaitForSeconds(4f);
		// Warp uses the index InterPlanetWarp stored just before raising OnWarp.
		m_fadeManager.FadeOut(GlobalVariance.gvSceneNames[GlobalVariance.gvActivePlanet]);
	}

	private void Update() {
		if (!m_isTeleport) {
			CheckAngle();
		}
	}

	private void Rotate(float angle) {
		Vector3 newAngle = Vector3.zero;
		if (m_isTurnLeft) {
			newAngle = new Vector3(0, -angle, 0);
		} else if (m_isTurnRight) {
			newAngle = new Vector3(0, angle, 0);
		}

		// The target adds angle degrees of yaw to the current rotation, and Slerp covers
		// m_turnRatio * smoothDeltaTime of that gap each frame, so wider angles turn faster.
		newAngle += m_charObject.rotation.eulerAngles;
		Quaternion target = Quaternion.Euler(newAngle);
		m_charObject.rotation = Quaternion.Slerp(m_charObject.rotation, target, m_turnRatio * Time.smoothDeltaTime);
	}

	private void CheckAngle() {
		Transform camTrans = Camera.main.transform;
		// The turn point is taken into camera space; the sign of x gives the side, and (x, 0, 1)
		// gives a horizontal angle.
		Vector3 dir = camTrans.InverseTransformPoint(m_turnPoint.position).normalized;
		Vector3 refDir = new Vector3(dir.x, 0, 1);
		float angle = Mathf.Atan2(refDir.x, refDir.z) * Mathf.Rad2Deg;

		if (angle < 0) {
			// This reduces to -angle, an absolute value; e.g. -50 becomes 50.
			angle = 180 - (180 + angle);
		}

		if (m_isTurnStart) {
			// Because dir is normalized, x is at most 1 and the angle at most 45 degrees, so
			// reaching 40 needs x above about 0.84; at exactly 40, the state is unchanged.
			if (angle < 40) {
				m_isTurnStart = m_isTurnLeft = m_isTurnRight = false;
			} else {
				Rotate(angle);
			}
		} else {
			if (angle > 40) {
				m_isTurnStart = true;
				// A turn point to the camera's right sets turn-left, which Rotate applies as
				// negative yaw.
				if (dir.normalized.x > 0) {
					m_isTurnLeft = true;
					m_isTurnRight = false;
				} else if (dir.normalized.x < 0) {
					m_isTurnLeft = false;
					m_isTurnRight = true;
				}
			}
		}
	}
}
