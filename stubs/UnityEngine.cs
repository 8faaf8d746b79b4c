// Stand-in for the Unity engine, which can't be had here: not Unity, but the members the game's
// scripts call, in Unity's namespaces, and a host loop (Engine) that builds scenes, sends the
// scripts Unity's messages, runs coroutines, animations and frames, and passes on the player's
// input. Nothing is rendered or heard: sounds, triggers, scene loads and quitting print a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using N = System.Numerics;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	public enum SystemLanguage { English, Korean }

	public enum KeyCode { Escape = 27 }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Angle(Vector3 from, Vector3 to) {
			float d = from.magnitude * to.magnitude;
			return d < 1e-10f ? 0 : (float)Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / d, -1, 1)) * Mathf.Rad2Deg;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	/// <summary>
	/// Unity's conventions over System.Numerics: a * b turns by b, then by a; Euler turns about z,
	/// then x, then y.
	/// </summary>
	public struct Quaternion {
		private N.Quaternion m_q;

		private Quaternion(N.Quaternion q) {
			m_q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion Euler(float x, float y, float z) => new Quaternion(Axis(N.Vector3.UnitY, y) * Axis(N.Vector3.UnitX, x) * Axis(N.Vector3.UnitZ, z));
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.m_q));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.m_q, b.m_q, Mathf.Clamp01(t)));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.m_q * b.m_q);

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.m_q);
			return new Vector3(v.X, v.Y, v.Z);
		}

		/// <summary>
		/// Read back from where the rotation takes the forward, right and up axes; each 0..360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3(0, 0, 1), r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
			}
		}

		private static N.Quaternion Axis(N.Vector3 axis, float degrees) => N.Quaternion.CreateFromAxisAngle(axis, degrees * Mathf.Deg2Rad);

		private static float Degrees(double radians) => ((float)(radians * Mathf.Rad2Deg) + 360) % 360;
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;

		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Time {
		/// <summary>
		/// A fixed step, Engine.step, every frame, whereas Unity measures each frame's real
		/// duration.
		/// </summary>
		public static float deltaTime => Engine.step;
		public static float smoothDeltaTime => Engine.step;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.s_keys.Contains(key);
	}

	public static class Application {
		/// <summary>
		/// Gives only Korean or English, chosen from the current UI culture. Unity reports the
		/// device language from a much longer list.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English;

		public static void Quit() {
			Debug.Log("Application quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Sprite {
		public string name;
	}

	public static class Resources {
		/// <summary>
		/// One sprite per file under Resources/path beside the program, in the files' order.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Sprite, new() =>
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).Order(StringComparer.Ordinal)
				.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
	}

	public class Material {
		public Color color;

		/// <summary>
		/// Always true, whereas Unity returns false when the pass cannot be set up.
		/// </summary>
		public bool SetPass(int pass) => true;
	}

	/// <summary>
	/// Draws nothing; lastQuad keeps the colour of the last quad drawn in this frame's render, or
	/// null when none was.
	/// </summary>
	public static class GL {
		public const int QUADS = 7;
		public static Color? lastQuad;
		private static Color s_color;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) => s_color = c;
		public static void End() => lastQuad = s_color;
	}

	public sealed class WaitForSeconds {
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) {
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame {
	}

	public sealed class Coroutine {
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal double m_until;
		internal int m_frame;
		internal bool m_done;
	}

	public sealed class GameObject {
		public string name;
		public readonly Transform transform;
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_enabled, m_kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.s_objects.Add(this);
		}

		public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unity sends Awake and OnEnable at once when a component is added to an active object,
		/// but this stub sends neither. Only SetActive or a scene load wakes components, though
		/// Frame still sends Start to one added to an enabled object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { m_gameObject = this };
			m_components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => m_components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Sends OnDisable, or Awake on a first activation and OnEnable, down the hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			if (m_active != value) {
				m_active = value;
				Engine.Refresh(this);
			}
		}

		public static GameObject Find(string name) => Engine.s_objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	public class Component {
		internal GameObject m_gameObject;
		internal bool m_awoken, m_started;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;

		public T GetComponent<T>() where T : class => m_gameObject.GetComponent<T>();

		public T GetComponentInParent<T>() where T : class {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			List<T> found = gameObject.activeInHierarchy ? gameObject.m_components.OfType<T>().ToList() : new List<T>();
			foreach (Transform child in transform.m_children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class MonoBehaviour : Component {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public static void DontDestroyOnLoad(GameObject target) => target.m_kept = true;
	}

	/// <summary>
	/// Local values relative to the parent; setting the parent keeps them. Enumerates its children.
	/// </summary>
	public class Transform : Component, IEnumerable {
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => m_parent;
			// Unity's parent setter instead keeps the world position and rotation and recomputes
			// the local values.
			set {
				m_parent?.m_children.Remove(this);
				m_parent = value;
				value?.m_children.Add(this);
			}
		}

		public Vector3 position {
			get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}

		public Quaternion rotation {
			get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		/// <summary>
		/// Setting it turns the object to look along the value with no roll.
		/// </summary>
		public Vector3 forward {
			get => rotation * new Vector3(0, 0, 1);
			set => rotation = Quaternion.Euler((float)-Math.Asin(value.normalized.y) * Mathf.Rad2Deg, Mathf.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = Quaternion.Inverse(localRotation) * ((m_parent == null ? point : m_parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
		public Transform FindChild(string name) => m_children.Find(c => c.gameObject.name == name);
		public IEnumerator GetEnumerator() => m_children.GetEnumerator();
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera. This stub has no tags and
		/// takes the first active object with a Camera in creation order, which in planet scenes is
		/// the Head.
		/// </summary>
		public static Camera main => Engine.s_objects.Find(o => o.activeInHierarchy && o.GetComponent<Camera>() != null)?.GetComponent<Camera>();
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Rigidbody : Component {
	}

	public class ParticleSystem : Component {
		public bool loop = true;
	}

	public class AudioSource : Component {
		/// <summary>
		/// Only prints a line; Unity plays the clip.
		/// </summary>
		public void Play() => Debug.Log("Sound played: " + gameObject.name);
		public void Stop() => Debug.Log("Sound stopped: " + gameObject.name);
	}

	public class Animator : Component {
		public void SetTrigger(string name) => Debug.Log("Animator " + gameObject.name + ": " + name);
	}

	/// <summary>
	/// A call of functionName on the object's scripts at time seconds into its clip.
	/// </summary>
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	/// <summary>
	/// A clip of an Animation, with its length and events, played once.
	/// </summary>
	public class AnimationState {
		public string name;
		public float speed = 1, time, length;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		internal bool m_playing;
	}

	public class Animation : Component {
		private readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationState this[string name] => m_states.Find(s => s.name == name);

		public void AddClip(AnimationState clip) => m_states.Add(clip);

		/// <summary>
		/// Starts the first clip added, from time 0, and leaves the others running. Unity's Play()
		/// starts the default clip and stops the others on its layer.
		/// </summary>
		public void Play() {
			m_states[0].time = 0;
			m_states[0].m_playing = true;
		}

		private void Update() {
			foreach (AnimationState state in m_states.Where(s => s.m_playing)) {
				float from = state.time;
				state.time = Math.Min(state.time + state.speed * Time.deltaTime, state.length);
				state.m_playing = state.time < state.length;
				foreach (AnimationEvent e in state.events.Where(e => from < e.time && e.time <= state.time))
					Engine.SendAll(gameObject, e.functionName);
			}
		}
	}

	/// <summary>
	/// The host's side of the engine: the build list, the frame loop at a fixed step, and the
	/// player's input.
	/// </summary>
	public static class Engine {
		public static float step = 0.02f;
		public static bool quit;
		public static (string name, Action build)[] scenes;
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		internal static Scene s_scene;
		internal static string s_load;
		private static readonly List<Coroutine> s_routines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
		private static HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
		private static double s_time;
		private static int s_frame;
		private static bool s_building;

		/// <summary>
		/// Every object, active or not.
		/// </summary>
		public static IReadOnlyList<GameObject> objects => s_objects;

		/// <summary>
		/// Drops all that runs and loads build index 0 from a fresh start.
		/// </summary>
		public static void Boot() {
			Drop(s_objects.ToList());
			s_nextKeys.Clear();
			s_time = s_frame = 0;
			quit = false;
			Load(0);
		}

		public static void Frame() {
			s_frame++;
			s_time += step;
			s_keys = s_nextKeys;
			s_nextKeys = new HashSet<KeyCode>();
			foreach (Component c in Live().Where(c => !c.m_started)) {
				if (c.gameObject.m_enabled) {
					c.m_started = true;
					Send(c, "Start");
				}
			}
			foreach (Component c in Live().Where(c => c.m_started && c.gameObject.m_enabled))
				Send(c, "Update");
			foreach (Coroutine r in s_routines.ToList()) {
				if (r.m_frame < s_frame && (r.m_routine.Current is Coroutine inner ? inner.m_done : s_time >= r.m_until - 1e-6))
					Step(r);
			}
			GL.lastQuad = null;
			foreach (GameObject camera in s_objects.Where(o => o.m_enabled && o.GetComponent<Camera>() != null).ToList())
				SendAll(camera, "OnPostRender");
			if (s_load != null)
				Load(Array.FindIndex(scenes, s => s.name == s_load));
		}

		public static void PressKey(KeyCode key) => s_nextKeys.Add(key);

		/// <summary>
		/// Reaches the object's handlers only while it is active and its Image, if any, is enabled.
		/// </summary>
		public static void PointerDown(GameObject target) {
			foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(target))
				h.OnPointerDown(new PointerEventData());
		}

		public static void PointerUp(GameObject target) {
			foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(target))
				h.OnPointerUp(new PointerEventData());
			foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(target))
				h.OnPointerClick(new PointerEventData());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine r = new Coroutine { m_owner = owner, m_routine = routine };
			s_routines.Add(r);
			Step(r);
			return r;
		}

		internal static void Refresh(GameObject o) {
			bool on = !s_building && o.activeInHierarchy;
			if (on != o.m_enabled) {
				o.m_enabled = on;
				foreach (Component c in o.m_components.ToList()) {
					if (on && !c.m_awoken) {
						c.m_awoken = true;
						Send(c, "Awake");
					}
					Send(c, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in o.transform.m_children.ToList())
				Refresh(child.gameObject);
		}

		internal static void SendAll(GameObject o, string message) {
			foreach (Component c in o.m_components.ToList())
				Send(c, message);
		}

		private static List<Component> Live() => s_objects.Where(o => o.m_enabled).SelectMany(o => o.m_components).ToList();

		private static List<T> Handlers<T>(GameObject target) where T : class {
			Image image = target?.GetComponent<Image>();
			return target != null && target.activeInHierarchy && (image == null || image.enabled) ? target.m_components.OfType<T>().ToList() : new List<T>();
		}

		/// <summary>
		/// Finds the message by name, private or in a base class, as Unity does.
		/// </summary>
		private static void Send(Component c, string message) {
			if (!s_messages.TryGetValue((c.GetType(), message), out MethodInfo m)) {
				for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				s_messages[(c.GetType(), message)] = m;
			}
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>
		/// Runs the coroutine to its next yield; null and WaitForEndOfFrame go on next frame.
		/// </summary>
		private static void Step(Coroutine r) {
			r.m_frame = s_frame;
			if (r.m_routine.MoveNext()) {
				r.m_until = r.m_routine.Current is WaitForSeconds wait ? s_time + wait.m_seconds : 0;
			} else {
				r.m_done = true;
				s_routines.Remove(r);
			}
		}

		private static void Drop(List<GameObject> dropped) {
			foreach (GameObject o in dropped) {
				if (o.m_enabled) {
					o.m_enabled = false;
					SendAll(o, "OnDisable");
				}
				s_objects.Remove(o);
			}
			s_routines.RemoveAll(r => !s_objects.Contains(r.m_owner.gameObject));
		}

		/// <summary>
		/// Drops every object not kept, then builds the scene and wakes its active objects.
		/// </summary>
		private static void Load(int index) {
			Drop(s_objects.Where(o => !o.m_kept).ToList());
			s_load = null;
			s_scene = new Scene { name = scenes[index].name, buildIndex = index };
			Debug.Log("Scene loaded: " + s_scene.name);
			int first = s_objects.Count;
			s_building = true;
			scenes[index].build();
			s_building = false;
			foreach (GameObject o in s_objects.Skip(first).Where(o => o.transform.parent == null).ToList())
				Refresh(o);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		private Sprite m_overrideSprite;
		public bool enabled = true;
		public Sprite sprite;

		public Sprite overrideSprite {
			get => m_overrideSprite ?? sprite;
			set => m_overrideSprite = value;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler {
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		public static Scene GetActiveScene() => Engine.s_scene;

		public static void LoadScene(string sceneName) => Engine.s_load = sceneName;
	}
}
