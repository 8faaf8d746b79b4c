// The host's part of the engine: gives the stand-in engine the build list and what builds each
// scene, with the game's scripts and their fields set as the scenes set them, then runs frames
// and turns typed commands into the player's taps, gaze, head turns and back key.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from standard input. Boot installs the build list, where each entry is a scene
/// name and the method that builds it, and loads index 0. Run then handles one typed command per
/// line. Pointer and gaze commands look their target up by name among active objects, and only wait
/// advances time.
/// </summary>
public static class Tour {
	/// <summary>
	/// Read from the AD_UNIT_ID environment variable, with the fixed string used when it is unset.
	/// Intro hands it to the ad controller's m_adUnitId field.
	/// </summary>
	public static string adUnitId = Environment.GetEnvironmentVariable("AD_UNIT_ID") ?? "ad-unit-placeholder";
	/// <summary>
	/// The VRInteractive the player is looking at, kept so the next gaze command can send it Out
	/// before sending Over to the new target. Boot clears it.
	/// </summary>
	private static VRInteractive s_gazed;

	/// <summary>
	/// Runs until standard input ends or Engine.quit is set, for instance by Application.Quit.
	/// </summary>
	public static void Main() {
		Boot();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Build indices 0 to 2 are the intro, the main menu and the opening. Each planet scene follows
	/// at index 3 plus its position in gvSceneNames, so 06_Earth is index 6. All planet scenes
	/// share the one Planet builder.
	/// </summary>
	public static void Boot() {
		s_gazed = null;
		Engine.scenes = new (string, Action)[] { ("00_Intro", Intro), ("01_Main", MainMenu), ("02_OpeningMV", Opening) }
			.Concat(GlobalVariance.gvSceneNames.Select(name => (name, (Action)Planet))).ToArray();
		Engine.Boot();
	}

	public static void Run(string line) {
		// The limit of 2 keeps spaces inside the argument, so "show Main Camera" gives the
		// argument "Main Camera". An empty line gives the command "", which falls to the usage
		// text.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Only an active object matches, and the result is null when nothing does. A null target
		// makes the pointer commands reach no handler and makes gaze end the current gaze.
		GameObject target = GameObject.Find(arg);
		switch (words[0]) {
		case "wait":
			// The seconds become whole frames: "wait 2" with a step of 0.02 runs 100 frames. The
			// loop stops early once something quits.
			for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.step); i > 0 && !Engine.quit; --i)
				Engine.Frame();
			break;
		case "click":
		case "down":
			// Click sends down and then up within the same step, with no frame between them.
			Engine.PointerDown(target);
			if (words[0] == "click")
				Engine.PointerUp(target);
			break;
		case "up":
			Engine.PointerUp(target);
			break;
		case "gaze":
			// Out goes to the old target first, so a button's gaze flag and the shared radial are
			// reset before the new target's Over starts a fresh fill.
			s_gazed?.Out();
			s_gazed = target?.GetComponent<VRInteractive>();
			s_gazed?.Over();
			break;
		case "look":
			// Sets the world yaw absolutely, with pitch and roll zero. On a child camera such as a
			// planet scene's Head, the local rotation is derived from the parent's rotation.
			Camera.main.transform.rotation = Quaternion.Euler(0, float.Parse(arg, CultureInfo.InvariantCulture), 0);
			break;
		case "key":
			// Parsing ignores case, so "key escape" works. The key is only queued here: GetKeyDown
			// sees it during the next frame and no later.
			Engine.PressKey(Enum.Parse<KeyCode>(arg, true));
			break;
		case "show":
			// Unlike GameObject.Find, this searches inactive objects too. It prints the first
			// object with that name and its whole subtree, or nothing if there is none.
			Show(Engine.objects.FirstOrDefault(o => o.name == arg), "");
			break;
		default:
			Console.WriteLine("Commands: wait S, click NAME, down NAME, up NAME, gaze [NAME], look DEGREES, key escape, show NAME");
			break;
		}
	}

	/// <summary>
	/// Prints one line per object, with world position, world rotation and local scale, and indents
	/// each child level by two more spaces.
	/// </summary>
	private static void Show(GameObject o, string indent) {
		if (o == null)
			return;
		Transform t = o.transform;
		SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
		Image image = o.GetComponent<Image>();
		Console.WriteLine(indent + o.name + (o.activeInHierarchy ? " active" : " inactive") + " pos " + t.position + " rot " + t.rotation.eulerAngles
			+ " scale " + t.localScale + (renderer != null ? " sprite " + renderer.sprite?.name : "")
			+ (image != null ? " image " + image.overrideSprite?.name + (image.enabled ? " enabled" : " disabled") : ""));
		foreach (Transform child in t)
			Show(child.gameObject, indent + "  ");
	}

	private static void Intro() {
		GameObject camera = Make("Main Camera");
		View(camera, Fade(camera));
		Make("WaitCursor").AddComponent<IntroWaitCursor>();
		Add<GoogleAdmobController>(Make("GoogleAdmob"), "m_adUnitId", adUnitId);
	}

	/// <summary>
	/// The help and exit boards start with their Images disabled. Pointer commands do not reach
	/// Btn_Close, Btn_Yes or Btn_No until their scripts enable those Images.
	/// </summary>
	private static void MainMenu() {
		GameObject camera = Make("Main Camera");
		View(camera, Fade(camera));
		AudioSource sound = Make("Btn_SD").AddComponent<AudioSource>();
		MainManager manager = Make("MainManager").AddComponent<MainManager>();
		GameObject help = Make("HelpBoard"), close = Make("Btn_Close", help);
		HelpBoard helpBoard = Add<HelpBoard>(help, "m_helpboard", Hidden(help, "help_en"), "m_closeButton", Hidden(close, "close_0"),
			"m_koreanSprite", Sp("help_ko"), "m_englishSprite", Sp("help_en"));
		Add<CloseButton>(close, "m_normalSprite", Sp("close_0"), "m_pressedSprite", Sp("close_1"), "m_mainManager", manager, "m_btnSound", sound);
		GameObject exit = Make("ExitBoard"), yes = Make("Btn_Yes", exit), no = Make("Btn_No", exit);
		ExitBoard exitBoard = Add<ExitBoard>(exit, "m_boardImage", Hidden(exit, "exit_en"), "m_panelImage", Hidden(Make("Panel", exit), "panel"),
			"m_yesButton", Hidden(yes, "yes_en_0"), "m_noButton", Hidden(no, "no_en_0"), "m_koreanBoardSprite", Sp("exit_ko"), "m_englishBoardSprite", Sp("exit_en"));
		// Only the yes button sets m_isYes; the no button keeps the field's default.
		Button<ExitBoardButton>(yes, sound, "m_isYes", true, "m_exitBoard", exitBoard);
		Button<ExitBoardButton>(no, sound, "m_exitBoard", exitBoard);
		GameObject[] buttons = { Make("Btn_Start"), Make("Btn_Help"), Make("Btn_Language") };
		Button<MainButton>(buttons[0], sound, "m_buttonType", MainButtonType.Start, "m_mainManager", manager);
		Button<MainButton>(buttons[1], sound, "m_buttonType", MainButtonType.Help, "m_helpBoard", helpBoard, "m_mainManager", manager);
		Button<ChangeLanguageButton>(buttons[2], sound, "m_mainManager", manager);
		// m_buttons holds Start, Help and Language in that order.
		Set(manager, "m_buttons", buttons, "m_exitBoard", exitBoard);
	}

	private static void Opening() {
		GameObject camera = Make("Main Camera");
		ScreenFadeManager fade = Fade(camera);
		View(camera, fade);
		VRSelectionRadial radial = camera.AddComponent<VRSelectionRadial>();
		AudioSource sound = Make("Btn_SD").AddComponent<AudioSource>();
		GameObject particle = Make("MoveParticle");
		particle.AddComponent<ParticleSystem>();
		Make("Sparks", particle).AddComponent<ParticleSystem>();
		// Deactivating the particle during the build sends no messages. Because Load only wakes
		// active roots, MoveParticle and its Sparks child get no Awake until something activates
		// them.
		particle.SetActive(false);
		// m_moveParticle is MoveParticle's own ParticleSystem, not the one on Sparks.
		Add<OpeningPlayController>(camera, "m_moveParticle", particle.GetComponent<ParticleSystem>(),
			"m_teleportSound", Make("Teleport_SD").AddComponent<AudioSource>(), "m_charAni", Make("Astronaut").AddComponent<Animator>());
		// Events fire only while the clip plays. StopEffects is sent at 4 s and LoadNextScene at 6
		// s, each to every component on the camera.
		AnimationState clip = new AnimationState { name = "Opening", length = 6 };
		clip.events.Add(new AnimationEvent { time = 4, functionName = "StopEffects" });
		clip.events.Add(new AnimationEvent { time = 6, functionName = "LoadNextScene" });
		camera.AddComponent<Animation>().AddClip(clip);
		GameObject help = Make("HelpBoard"), text = Make("Help_Text", help);
		text.AddComponent<SpriteRenderer>();
		Add<AutoChangeSprite>(text, "m_koreanSprite", Sp("help_text_ko"), "m_englishSprite", Sp("help_text_en"));
		// Only Btn_Movie sets m_isShowMovie. Both buttons sit under HelpBoard and share the
		// camera's radial and fade.
		Gaze<OpeningButtonHandler>(Make("Btn_Movie", help), radial, sound, "m_fadeManager", fade, "m_helpBoard", help, "m_isShowMovie", true);
		Gaze<OpeningButtonHandler>(Make("Btn_Skip", help), radial, sound, "m_fadeManager", fade, "m_helpBoard", help);
		Make("Galaxy").AddComponent<RotateScript>();
	}

	/// <summary>
	/// Every planet scene: the player walks the path clip named as the scene.
	/// </summary>
	private static void Planet() {
		GameObject player = Make("Player_Camera");
		Animation path = player.AddComponent<Animation>();
		// During a build the active scene is already the one being loaded, so the clip is named,
		// for example, "06_Earth". Play starts this clip, the first one added, from 0 for 120 s.
		path.AddClip(new AnimationState { name = SceneManager.GetActiveScene().name, length = 120 });
		path.Play();
		player.AddComponent<Rigidbody>();
		ScreenFadeManager fade = Fade(player);
		SpaceManController spaceMan = player.AddComponent<SpaceManController>();
		// The Astronaut body sits 1 below the player, and TurnPoint is made 5 ahead of the body.
		GameObject head = Make("Head", player), body = Make("Astronaut", player, -1, 0), effect = Make("TeleportEffect");
		View(head, fade);
		VRSelectionRadial radial = head.AddComponent<VRSelectionRadial>();
		effect.SetActive(false);
		Set(spaceMan, "m_avatar", body.AddComponent<Animator>(), "m_turnPoint", Make("TurnPoint", body, 0, 5).transform, "m_charObject", body.transform,
			"m_teleportEffect", effect, "m_teleportSound", Make("Teleport_SD").AddComponent<AudioSource>());
		AudioSource sound = Make("Btn_SD").AddComponent<AudioSource>();
		GameObject move = Make("Btn_Move"), next = Make("Btn_Next"), exit = Make("Btn_Exit");
		move.AddComponent<SpriteRenderer>();
		Gaze<LeftButtonHandler>(move, radial, sound, "m_koreanSprites", Sprites("move", "ko"), "m_englishSprites", Sprites("move", "en"), "m_player", spaceMan);
		Gaze<RightButtonHandler>(next, radial, sound, "m_buttonImage", next.AddComponent<SpriteRenderer>());
		Gaze<RightButtonHandler>(exit, radial, sound, "m_buttonImage", exit.AddComponent<SpriteRenderer>(), "m_isExitButton", true,
			"m_koreanSprite", Sp("exit_ko"), "m_englishSprite", Sp("exit_en"));
		// One warp per planet scene; _toScene is the scene's index into gvSceneNames, not its
		// build index.
		for (int i = 0; i < GlobalVariance.gvSceneNames.Length; ++i)
			Add<InterPlanetWarp>(Make("Warp_" + i).AddComponent<VRInteractive>().gameObject, "_toScene", i);
		GameObject info = Make("InfoDisplay");
		info.AddComponent<SpriteRenderer>().sprite = Sp("info_own");
		info.AddComponent<InfomationDisplay>();
		Make("Planet", null, 0, 3000).AddComponent<RotatePlanet>();
		// The markers stand 30000 ahead, 30000 behind and 60000 ahead along z. Each has a Canvas
		// holding Text_En and Text_Kr.
		foreach ((string name, float z) in new[] { ("Marker_Near", 30000f), ("Marker_Behind", -30000f), ("Marker_Far", 60000f) }) {
			GameObject marker = Make(name, null, 0, z), canvas = Make("Canvas", marker);
			Make("Text_En", canvas);
			Make("Text_Kr", canvas);
			marker.AddComponent<PlanetMarker>();
		}
	}

	/// <summary>
	/// y and z are local, because setting a parent here keeps local values. With no parent the
	/// object is a root.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float y = 0, float z = 0) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(0, y, z);
		return o;
	}

	private static ScreenFadeManager Fade(GameObject o) => Add<ScreenFadeManager>(o, "m_FadeMaterial", new Material());

	/// <summary>
	/// Adding the Camera makes the object a candidate for Camera.main and a receiver of
	/// OnPostRender each frame.
	/// </summary>
	private static void View(GameObject o, ScreenFadeManager fade) {
		o.AddComponent<Camera>();
		Add<CameraFadeInOut>(o, "m_fadeManager", fade);
	}

	/// <summary>
	/// A disabled Image also blocks pointer commands on its object.
	/// </summary>
	private static Image Hidden(GameObject o, string sprite) {
		Image image = o.AddComponent<Image>();
		image.sprite = Sp(sprite);
		image.enabled = false;
		return image;
	}

	/// <summary>
	/// A menu button whose sprites are named by its use, language and state, as "start_ko_1".
	/// </summary>
	private static void Button<T>(GameObject o, AudioSource sound, params object[] fields) where T : UIButton, new() {
		// Drops the four-character "Btn_" prefix and lowercases the rest: Btn_Start gives "start",
		// so its first sprite is "start_en_0".
		string use = o.name.Substring(4).ToLowerInvariant();
		o.AddComponent<Image>().sprite = Sp(use + "_en_0");
		// The sprite arrays and sound are set after the caller's fields, so they win over any
		// entry with the same name.
		Set(Add<T>(o, fields), "m_koreanSprites", Sprites(use, "ko"), "m_englishSprites", Sprites(use, "en"), "m_btnSound", sound);
	}

	private static void Gaze<T>(GameObject o, VRSelectionRadial radial, AudioSource sound, params object[] fields) where T : VRUIButtonHandler, new() {
		// The VRInteractive goes on the button's own object, which is where gaze commands look for
		// it. The radial is the scene's one shared radial.
		Set(Add<T>(o, fields), "m_interactive", o.AddComponent<VRInteractive>(), "m_selectionRadial", radial, "m_btnSound", sound);
	}

	/// <summary>
	/// Gives only a name; no file is read.
	/// </summary>
	private static Sprite Sp(string name) => new Sprite { name = name };

	/// <summary>
	/// Index 0 is the normal sprite and index 1 the pressed one, following ButtonState:
	/// Sprites("move", "ko") gives move_ko_0 and move_ko_1.
	/// </summary>
	private static Sprite[] Sprites(string use, string language) => new[] { Sp(use + "_" + language + "_0"), Sp(use + "_" + language + "_1") };

	/// <summary>
	/// Fields are set before the component gets Awake, because a scene build sends no messages
	/// until Load wakes the roots afterwards.
	/// </summary>
	private static T Add<T>(GameObject o, params object[] fields) where T : Component, new() => Set(o.AddComponent<T>(), fields);

	/// <summary>
	/// Sets serialized fields by name, private ones of base classes included, as the scene loader does.
	/// </summary>
	private static T Set<T>(T component, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) {
			FieldInfo field = null;
			for (Type t = component.GetType(); field == null; t = t.BaseType)
				field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(component, fields[i + 1]);
		}
		return component;
	}
}
