/*
 * Boots the app through Tour in a chosen UI culture and optional scene, sends it text commands,
 * and checks either the captured console log or live scene objects. Begin sets the culture,
 * captures the boot log, then hands its commands to Do. Do gives each batch of commands a fresh
 * console writer, so its result holds only that batch's messages. Tests share static state: the
 * console, the culture, GlobalVariance, Tour.adUnitId and the loaded scene. That is why the
 * assembly turns off parallel test runs.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app afresh as the README's start does, in a given device language and
/// scene, then drives it with the start's commands.
/// </summary>
public class JobTests {
	private static string Begin(string language, string scene, params string[] commands) {
		// The culture is set before Tour.Boot, so the booted app reads it as the device language;
		// the Korean assertion in the intro test depends on this order.
		CultureInfo.CurrentUICulture = new CultureInfo(language);
		StringWriter boot = new StringWriter();
		// The console is redirected before booting, so boot messages such as "Ad loaded" are
		// caught and joined to the command output.
		Console.SetOut(boot);
		Tour.Boot();
		if (scene != null)
			SceneManager.LoadScene(scene);
		return boot + Do(commands);
	}

	private static string Do(params string[] commands) {
		// Each call starts an empty writer, so earlier messages never satisfy later DoesNotContain
		// checks.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string command in commands)
			Tour.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// Unity's GameObject.Find returns null for a missing or inactive object, so this helper throws
	/// there; absence checks call GameObject.Find directly.
	/// </summary>
	private static Transform Find(string name) => GameObject.Find(name).transform;

	[Fact]
	public void IntroTakesDeviceLanguageTurnsCursorAndFadesToMain() {
		Begin("ko-KR", null, "wait 0.1");
		Assert.Equal(SystemLanguage.Korean, GlobalVariance.gvPlatformLanguage);
		// After 0.1 s the cursor's z angle reads 354, a turn of 6 degrees below zero, compared to
		// one decimal place.
		Assert.Equal(354, Find("WaitCursor").rotation.eulerAngles.z, 1);
		Assert.Equal(1, GL.lastQuad.Value.a);
		// Cumulative times are 0.75 s (fade half done), 2.75 s (clear), 3.65 s (main scene loaded)
		// and 4.75 s (no quad drawn at all).
		Do("wait 0.65");
		Assert.InRange(GL.lastQuad.Value.a, 0.3f, 0.7f);
		Do("wait 2");
		Assert.Equal(0, GL.lastQuad.Value.a);
		Assert.Contains("Scene loaded: 01_Main", Do("wait 0.9"));
		Do("wait 1.1");
		Assert.Null(GL.lastQuad);
	}

	[Fact]
	public void MainMenuFollowsLanguageButtonOnlyAfterFade() {
		// This click comes at 0.1 s, while the fade is still running, so Korean sprites remain.
		Begin("ko-KR", "01_Main", "wait 0.1", "click Btn_Language");
		Assert.Contains("image start_ko_0 enabled", Do("show Btn_Start"));
		Assert.Contains("image help_ko disabled", Do("show HelpBoard"));
		Assert.Contains("image exit_ko disabled", Do("show ExitBoard"));
		// At 1.1 s the fade has ended, so the same click switches every sprite to English.
		Do("wait 1", "click Btn_Language");
		Assert.Contains("image language_en_0 enabled", Do("show Btn_Language"));
		Assert.Contains("image help_en disabled", Do("show HelpBoard"));
		Assert.Contains("image yes_en_0 disabled", Do("show ExitBoard"));
	}

	[Fact]
	public void StartHidesMenuAndFadesToOpeningButNotDuringFade() {
		Begin("en-US", "01_Main", "wait 0.1", "click Btn_Start", "wait 1");
		// The click at 0.1 s was ignored, so the menu is still present.
		Assert.NotNull(GameObject.Find("Btn_Start"));
		Do("click Btn_Start");
		Assert.Null(GameObject.Find("Btn_Language"));
		Assert.Contains("Scene loaded: 02_OpeningMV", Do("wait 0.6"));
	}

	[Fact]
	public void HelpBoardOpensAndCloses() {
		Begin("en-US", "01_Main", "wait 1.1", "click Btn_Help");
		Assert.Contains("image help_en enabled", Do("show HelpBoard"));
		Assert.Null(GameObject.Find("Btn_Start"));
		Do("click Btn_Close");
		Assert.Contains("image help_en disabled", Do("show HelpBoard"));
		Assert.NotNull(GameObject.Find("Btn_Start"));
	}

	[Fact]
	public void BackKeyTogglesExitPromptWhoseButtonsHideOrQuit() {
		// The 0.02 s wait lets a frame pass, so the key takes effect before the board is read.
		Begin("en-US", "01_Main", "wait 1.1", "key escape", "wait 0.02");
		ExitBoard board = GameObject.Find("ExitBoard").GetComponent<ExitBoard>();
		Assert.True(board.Visible);
		Do("key escape", "wait 0.02");
		Assert.False(board.Visible);
		Do("key escape", "wait 0.02", "click Btn_No");
		Assert.False(board.Visible);
		Assert.Contains("Application quit", Do("key escape", "wait 0.02", "click Btn_Yes"));
	}

	[Fact]
	public void PressShowsPressedSpriteOfCurrentLanguage() {
		Begin("ko-KR", "01_Main", "wait 1.1", "down Btn_Help");
		Assert.Contains("image help_ko_1", Do("show Btn_Help"));
		Do("up Btn_Help", "down Btn_Close");
		Assert.Contains("image help_ko_0", Do("show Btn_Help"));
		// The close sprite has no language suffix, unlike the help sprites.
		Assert.Contains("Btn_Close active pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0) image close_1", Do("show Btn_Close"));
	}

	[Fact]
	public void IntroLoadsAdAndMenuShowsItUnlessAdUnitIdIsEmpty() {
		string output = Begin("en-US", null, "wait 3.6");
		Assert.Contains("Ad loaded: ad-unit-placeholder", output);
		// The newline checks the order: the main scene loads first, then the ad is shown.
		Assert.Contains("Scene loaded: 01_Main\nAd shown: ad-unit-placeholder", output);
		Tour.adUnitId = "";
		output = Begin("en-US", null, "wait 3.6");
		// The ad unit id is restored before the asserts, so a failure cannot leave it empty for
		// other tests.
		Tour.adUnitId = "ad-unit-placeholder";
		Assert.Contains("AdUnitId is empty.", output);
		Assert.DoesNotContain("Ad ", output);
	}

	[Fact]
	public void OpeningPlaysMovieOrSkipsToSunForTheGazedButtonOnly() {
		// Gazing for 1 s and then looking away triggers nothing, so the gaze must be unbroken.
		string output = Begin("en-US", "02_OpeningMV", "wait 0.02", "gaze Btn_Movie", "wait 1", "gaze", "wait 2");
		Assert.DoesNotContain("Warp", output);
		// A 2.1 s gaze is long enough to start the warp sound and animation.
		Assert.Contains("Sound played: Teleport_SD\nAnimator Astronaut: Warp", Do("gaze Btn_Movie", "wait 2.1"));
		Assert.Null(GameObject.Find("HelpBoard"));
		ParticleSystem particle = GameObject.Find("MoveParticle").GetComponent<ParticleSystem>();
		Assert.True(particle.loop);
		Assert.Contains("Sound stopped: Teleport_SD", Do("wait 4"));
		// The looping set earlier is switched off on the particle system and on every child.
		Assert.All(particle.GetComponentsInChildren<ParticleSystem>(), p => Assert.False(p.loop));
		Assert.Contains("Scene loaded: 03_Sun", Do("wait 2.6"));
		output = Begin("en-US", "02_OpeningMV", "wait 0.02", "gaze Btn_Skip", "wait 2.7");
		Assert.Contains("Scene loaded: 03_Sun", output);
		Assert.DoesNotContain("Warp", output);
	}

	[Fact]
	public void MoveButtonStartsAndStopsWalkingThePath() {
		Begin("en-US", "03_Sun", "wait 0.02", "gaze Btn_Move", "wait 2.1");
		AnimationState path = GameObject.Find("Player_Camera").GetComponent<Animation>()["03_Sun"];
		float time = path.time;
		Assert.Contains("sprite move_en_1", Do("wait 1", "show Btn_Move"));
		Assert.Equal(1, path.speed);
		// With speed 1, path time advances by exactly the 1 s waited, checked to two decimals.
		Assert.Equal(time + 1, path.time, 2);
		// The bare "gaze" clears the gaze, so a second full gaze is needed to toggle walking off.
		Assert.Contains("sprite move_en_0", Do("gaze", "gaze Btn_Move", "wait 2.1", "show Btn_Move"));
		Assert.Equal(0, path.speed);
	}

	[Fact]
	public void BodyTurnsTowardGazeUntilWithin40DegreesButNotAfterTeleport() {
		Begin("en-US", "03_Sun", "wait 0.02", "look 90", "wait 2");
		Transform body = Find("Astronaut");
		float yaw = body.rotation.eulerAngles.y;
		// After 2 s the yaw sits between 25 and 35, and the next checks show it staying there.
		Assert.InRange(yaw, 25, 35);
		Do("wait 1");
		Assert.Equal(yaw, body.rotation.eulerAngles.y);
		Do("gaze Btn_Next", "wait 2.1", "look 300", "wait 1");
		Assert.Equal(yaw, body.rotation.eulerAngles.y);
	}

	[Fact]
	public void NextButtonTeleportsToNextPlanetAndFromLastToFirst() {
		// The 2.1 s gaze starts the teleport effect without loading any scene yet.
		Assert.DoesNotContain("Scene loaded: 04", Begin("en-US", "03_Sun", "wait 0.02", "gaze Btn_Next", "wait 2.1"));
		Assert.NotNull(GameObject.Find("TeleportEffect"));
		Assert.Contains("Scene loaded: 04_Mercury", Do("wait 4.6"));
		// 6.7 s is the 2.1 s gaze plus the 4.6 s teleport, and leaving the last scene wraps round
		// to 03_Sun.
		Assert.Contains("Scene loaded: 03_Sun", Begin("en-US", "15_Eris", "wait 0.02", "gaze Btn_Next", "wait 6.7"));
	}

	[Fact]
	public void WarpGoesToItsPlanet() {
		Assert.Contains("Scene loaded: 08_Mars", Begin("en-US", "03_Sun", "wait 0.02", "gaze Warp_5", "wait 6.7"));
		// Warp_5 gives index 5 and scene 08, three above the index.
		Assert.Equal(5, GlobalVariance.gvActivePlanet);
	}

	[Fact]
	public void ExitButtonLoadsNextAdAndFadesToMenuWhichShowsIt() {
		Begin("en-US", "01_Main", "wait 0.04");
		// The scene is loaded straight away, after the main menu has started.
		SceneManager.LoadScene("03_Sun");
		string output = Do("wait 0.02", "gaze Btn_Exit", "wait 2.7");
		Assert.Contains("Ad loaded: ad-unit-placeholder\nScene loaded: 01_Main\nAd shown", output);
	}

	[Fact]
	public void InfoDisplayShowsPlanetInfoOfLanguage() {
		// The sprite index depends on the language: 14 for Korean and 01 for English on Venus; the
		// Sun uses its own sprite.
		Assert.Contains("sprite Inform_Display01_14", Begin("ko-KR", "05_Venus", "wait 0.04", "show InfoDisplay"));
		Assert.Contains("sprite Inform_Display01_01", Begin("en-US", "05_Venus", "wait 0.04", "show InfoDisplay"));
		Assert.Contains("sprite info_own", Begin("en-US", "03_Sun", "wait 0.04", "show InfoDisplay"));
	}

	[Fact]
	public void MarkersShowLabelOfLanguageFacePlayerAndHideOutOfView() {
		string near = Begin("ko-KR", "03_Sun", "wait 0.04", "show Marker_Near");
		Assert.Contains("scale (9.5, 9.5, 9.5)", near);
		Assert.Contains("Canvas active", near);
		Assert.Contains("Text_En inactive", near);
		Assert.Contains("Text_Kr active", near);
		// The marker's local up axis, rotated into world space, points along negative z to three
		// decimals.
		Assert.Equal(-1, (Find("Marker_Near").rotation * new Vector3(0, 1, 0)).z, 3);
		Assert.Null(GameObject.Find("Marker_Far"));
		Assert.Contains("Canvas inactive", Do("show Marker_Behind"));
		Assert.Contains("Canvas active", Do("look 180", "wait 0.02", "show Marker_Behind"));
	}

	[Fact]
	public void PlanetAndGalaxySpin() {
		Begin("en-US", "03_Sun", "wait 1.02");
		Transform planet = Find("Planet");
		// 1.02 s gives 1 degree clockwise; after the flag flips, 2 s gives 1 - 2 = -1, which reads
		// as 359.
		Assert.Equal(1, planet.rotation.eulerAngles.z, 2);
		planet.GetComponent<RotatePlanet>()._clockwise = false;
		Do("wait 2");
		Assert.Equal(359, planet.rotation.eulerAngles.z, 2);
		Begin("en-US", "02_OpeningMV", "wait 1.02");
		// After 1.02 s in the opening scene the galaxy reads 300 degrees.
		Assert.Equal(300, Find("Galaxy").rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void HelpTextTakesLanguageChosenBeforeOpeningWoke() {
		Begin("ko-KR", "01_Main", "wait 1.1", "click Btn_Language", "click Btn_Start", "wait 0.6");
		// English was chosen in the menu, and the opening help text follows that choice rather
		// than the Korean device language.
		Assert.Contains("sprite help_text_en", Do("show Help_Text"));
	}

	[Fact]
	public void FadesAreDroppedWhileFadingButLoadNextSceneWaits() {
		Begin("en-US", "02_OpeningMV", "wait 0.1");
		// FadeOut is called during the opening scene's own fade, and no scene loads within the
		// next 0.8 s.
		Camera.main.GetComponent<ScreenFadeManager>().FadeOut("01_Main");
		Camera.main.GetComponent<OpeningPlayController>().LoadNextScene();
		Assert.DoesNotContain("Scene loaded: 0", Do("wait 0.8"));
		// LoadNextScene still takes effect, loading 03_Sun between 0.8 s and 1.6 s.
		Assert.Contains("Scene loaded: 03_Sun", Do("wait 0.8"));
	}
}
