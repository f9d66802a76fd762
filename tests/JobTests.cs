using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** Each test starts from a freshly loaded scene with the options at their defaults */
public abstract class SceneTest {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one. The options, Time
	/// and Application are static and Host.Load does not reset them, so without this a test would
	/// inherit a stopped time scale or a changed option from the test before.
	/// </summary>
	protected SceneTest(){
		OptionsManager.isVibration = OptionsManager.isCountdown = true;
		OptionsManager.isGloveCentered = false;
		Time.time = 0;
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.Android;
		Application.openedURL = null;
		Scenes.Register();
	}

	/// <summary>
	/// Host.Load only sends Awake; the Step after it sends Start, so the scene's scripts have
	/// started before the test looks at them.
	/// </summary>
	protected static void Load(string scene){
		Host.Load(scene);
		Host.Step();
	}

	protected static GameObject Find(string name){
		return GameObject.Find(name);
	}

	/// <summary>
	/// Gives null when the renderer has no texture, so tests compare names without a null check.
	/// </summary>
	protected static string TextureOf(string name){
		Texture texture = Find(name).renderer.material.mainTexture;
		return texture == null ? null : texture.name;
	}

	protected static string Text(string name){
		return Find(name).GetComponent<TextMesh>().text;
	}

	protected static ScoreController Score(){
		return Find("Score").GetComponent<ScoreController>();
	}

	/** A touch through the UI camera at a point where nothing stands */
	protected static void TouchNothing(float x, int taps){
		Scenes.Touch(Scenes.UICamera(), new Vector3(x, -3.5f, 0), TouchPhase.Began, taps);
	}

	/** The kick's ShowBall and ShootOnce events; the new ball */
	protected static GameObject Shoot(){
		Host.Send(Find("Shooter"), "ShowBall");
		Host.Send(Find("Shooter"), "ShootOnce");
		// No frame has played yet, so tests read the ball's first position and velocity.
		return Find("Ball(Clone)");
	}

	protected static void Hit(GameObject ball, string name){
		// The contact point (0, 1, 6) is where Job09 expects the glass crack to appear.
		Host.Send(ball, "OnCollisionEnter", new Collision(Find(name).collider, new Vector3(0, 1, 6)));
	}

	protected static float Distance(Vector3 a, Vector3 b){
		Vector3 d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}

	/** After the frames the camera no longer moves */
	protected static void AssertStillAfter(int frames, Transform camera){
		Host.Step(frames);
		Vector3 still = camera.position;
		// One more frame must leave the position exactly equal, not merely close.
		Host.Step();
		Assert.Equal(still, camera.position);
	}

	protected static void Press(KeyCode key){
		Input.keysDown.Add(key);
		// Host.Step clears keysDown at the end of the frame, so each press is a key-down in one
		// frame only.
		Host.Step();
	}
}

public class JobTests : SceneTest {
	[Fact]
	public void Job01_MenuIntro(){
		// The ad counters are static and grow across tests, so the load is compared against their
		// values just before it.
		int interstitials = HZInterstitialAd.asked, videos = HZVideoAd.asked;
		Load("MenuScene");
		Assert.Equal(interstitials + 1, HZInterstitialAd.asked);
		Assert.Equal(videos + 1, HZVideoAd.asked);
		GameObject camera = Find("MenuCamera"), logo = Find("Logo");
		Vector3 rest = camera.transform.position;
		// Each event is sent twice; the play counts of 1 below show that the repeats change
		// nothing.
		foreach(string e in new[] { "StartMusic", "AnimateLogo", "StartMusic", "AnimateLogo" }) Host.Send(camera, e);
		Assert.Equal(1, Find("Music").audio.playCount);
		Assert.Equal(1, logo.audio.playCount);
		Assert.Equal(1, logo.animation["animMenuLogo"].playCount);
		Host.Step();
		// The lower bound of 1e-7 requires the camera to have moved at all after one frame, the
		// upper that it moved less than 0.01.
		Assert.InRange(Distance(camera.transform.position, rest), 1e-7f, 0.01f);
		AssertStillAfter(52, camera.transform);
		Host.Send(camera, "PulseLogo");
		Assert.Equal("animLogoPulse", logo.animation.playing);
		foreach(string button in new[] { "Play", "Options", "GameCenter" }){
			Host.Send(camera, "Animate" + button + "Button");
			Host.Send(camera, "Animate" + button + "Button");
			Assert.Equal(1, Find("button" + button).animation["anim" + button + "Button"].playCount);
		}
		Host.Send(camera, "DestroyFadeInPlane");
		Assert.Null(Find("FadeIn"));
	}

	[Fact]
	public void Job02_SkipTheIntro(){
		Load("MenuScene");
		// A single tap on empty space leaves the intro running; a double tap skips it.
		TouchNothing(2.5f, 1);
		Assert.NotNull(Find("FadeIn"));
		TouchNothing(2.5f, 2);
		Assert.Null(Find("FadeIn"));
		Assert.Equal(12f, Find("MenuCamera").animation["animMainMenuCamera"].time);
		Assert.Equal(520000, Find("Music").audio.timeSamples);
	}

	[Fact]
	public void Job03_MenuButtons(){
		Load("MenuScene");
		TouchNothing(2.5f, 1);
		// A tap on empty space should open no URL, no options menu and no new level.
		Assert.Null(Application.openedURL);
		Assert.Null(Find("OptionsMenu"));
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Scenes.Tap("buttonGameCenter");
		Assert.Equal("market://details?id=com.example.goalkeeper", Application.openedURL);
		Scenes.Tap("buttonOptions");
		Assert.NotNull(Find("OptionsMenu"));
		Scenes.Tap("buttonPlay");
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void Job04_Options(){
		Load("MenuScene");
		string[] buttons = { "buttonVibrationOn", "buttonVibrationOff", "buttonCountdownOn", "buttonCountdownOff" };
		foreach(string tap in new[] { "buttonOptions", "buttonVibrationOff", "buttonCountdownOff" }) Scenes.Tap(tap);
		Host.Step();
		Assert.False(OptionsManager.isVibration || OptionsManager.isCountdown);
		// Each off button should be active and each on button normal, in the order of buttons.
		Assert.Equal(new[] { "onNormal", "offActive", "onNormal", "offActive" }, buttons.Select(TextureOf));
		Scenes.Tap("buttonVibrationOn");
		Scenes.Tap("buttonCountdownOn");
		Host.Step();
		Assert.True(OptionsManager.isVibration && OptionsManager.isCountdown);
		Assert.Equal(new[] { "onActive", "offNormal", "onActive", "offNormal" }, buttons.Select(TextureOf));
		// Each drag should set the gloves' y clamped to -1.27..-0.85, and OK should mark them
		// centred below -1.06: -1.45 gives -1.27 and centred, -0.8 gives -0.85 and not centred,
		// -1.1 stays and is centred, -1.0 stays and is not.
		foreach(float y in new[] { -1.45f, -0.8f, -1.1f, -1.0f }){
			Scenes.Touch(Scenes.UICamera(), new Vector3(-2, y, -1), TouchPhase.Moved, 1);
			Assert.Equal(Math.Min(-0.85f, Math.Max(-1.27f, y)), Find("Gloves").transform.localPosition.y, 4);
			Scenes.Tap("buttonOK");
			Assert.Equal(y < -1.06f, OptionsManager.isGloveCentered);
			Assert.Null(Find("OptionsMenu"));
			// Reopens the options so the next drag has gloves to move.
			Scenes.Tap("buttonOptions");
		}
	}

	[Fact]
	public void Job05_CameraShake(){
		Load("GameScene");
		Transform camera = Camera.main.transform;
		Vector3 rest = camera.position;
		CameraShake.IncreaseMagnitude(0.3f);
		CameraShake.IncreaseMagnitude(0.2f);
		Host.Step(20);
		// Moving the camera away checks that the shake pulls it back: after one frame it must lie
		// within 0.005 of its rest point, then stay still.
		camera.position = new Vector3(5, 5, -5);
		Host.Step();
		Assert.InRange(Distance(camera.position, rest), 1e-7f, 0.01f * 0.5f);
		AssertStillAfter(10, camera);

		// On the menu the camera is expected to shake around where it was put, not around the game
		// camera's rest point.
		Load("MenuScene");
		camera = Find("MenuCamera").transform;
		CameraShake.IncreaseMagnitude(1);
		camera.position = new Vector3(5, 5, -10);
		Host.Step();
		Assert.InRange(Distance(camera.position, new Vector3(5, 5, -10)), 1e-7f, 0.01f);
	}

	[Fact]
	public void Job06_GameStart(){
		Load("GameScene");
		GameObject countdown = Find("Countdown");
		Assert.Equal("animCountdown", countdown.animation.playing);
		Assert.Null(Find("Shooter").animation.playing);
		Assert.Equal(0.6935802f, Find("Glove").transform.localPosition.y);
		// Texture index 1 should show countdown2.
		Host.Send(countdown, "SetTextureTo", 1);
		Assert.Equal("countdown2", TextureOf("Countdown"));
		AudioClip beep = new AudioClip();
		Host.Send(countdown, "PlayAudio", beep);
		Assert.Same(beep, Find("One shot audio").audio.clip);
		Host.Send(countdown, "SetToDone");
		Assert.Equal("animKick", Find("Shooter").animation.playing);

		// With the countdown off and the gloves centred, a fresh load should skip the countdown,
		// start the kick at once and place the glove elsewhere.
		OptionsManager.isCountdown = false;
		OptionsManager.isGloveCentered = true;
		Load("GameScene");
		Assert.Null(Find("Countdown").animation.playing);
		Assert.Equal("animKick", Find("Shooter").animation.playing);
		Assert.Equal(-0.2821016f, Find("Glove").transform.localPosition.y);
	}

	[Fact]
	public void Job07_TheShooter(){
		Load("GameScene");
		GameObject shooter = Find("Shooter"), held = Find("HeldBall");
		GameObject ball = Shoot();
		Assert.True(held.renderer.enabled);
		Assert.Equal(held.transform.position, ball.transform.position);
		Vector3 velocity = ball.rigidbody.velocity;
		Assert.InRange(velocity.x, -2f, 2f);
		Assert.InRange(velocity.y, 3f, 5f);
		Assert.Equal(-15f, velocity.z);
		Host.Send(shooter, "HideBall");
		Assert.False(held.renderer.enabled);
		Host.Step();
		FollowTarget shadow = Find("BallShadow").GetComponent<FollowTarget>();
		Assert.Equal(ball.transform.position + shadow.offset, shadow.transform.position);
		// After 156 frames in all, 3.12 seconds of game time, the ball should be destroyed and its
		// shadow parked at (0, -10, 0).
		Host.Step(155);
		Assert.False(ball);
		Assert.Equal(new Vector3(0, -10, 0), shadow.transform.position);
		Host.Send(shooter, "UpdateAnimation");
		// After UpdateAnimation the kick should not restart within 70 frames but should within 80.
		Host.Step(70);
		Assert.Null(shooter.animation.playing);
		Host.Step(10);
		Assert.Equal("animKick", shooter.animation.playing);
	}

	[Fact]
	public void Job08_ASave(){
		Load("GameScene");
		GameObject ball = Shoot();
		float x0 = ball.rigidbody.velocity.x;
		Host.Step();
		float x1 = ball.rigidbody.velocity.x;
		Host.Step();
		// The per-frame change in x velocity should shrink by 0.9: if one frame adds 1, the next
		// adds 0.9.
		Assert.Equal(0.9f * (x1 - x0), ball.rigidbody.velocity.x - x1, 1e-5f);
		Assert.NotEqual(Quaternion.identity, ball.transform.rotation);
		// 102 frames after the kick the save should have counted: collider gone, 50 points at x1.
		Host.Step(100);
		Assert.Null(ball.collider);
		Assert.Equal("animUIDynamicScaleShort", Find("SavedPlane").animation.playing);
		Assert.Equal("50", Text("Score"));
		Assert.Equal("+50 ( x1 )", Text("GainedScore"));
		Host.Step(60);
		Shoot();
		// A second save should score 100 at x2 for 150 in all, and raise the multiplier to 3.
		Host.Step(101);
		Assert.Equal("150", Text("Score"));
		Assert.Equal("+100 ( x2 )", Text("GainedScore"));
		Assert.Equal("x2", TextureOf("MultiplierBar"));
		Assert.Equal(3, Score().scoreMultiplier);
	}

	[Fact]
	public void Job09_AGoalAndGameOver(){
		Load("GameScene");
		int vibrations = Handheld.vibrations, interstitials = HZInterstitialAd.asked;
		Vector3 rest = Camera.main.transform.position;
		// A goal should reset a raised multiplier to 1.
		Score().scoreMultiplier = 3;
		GameObject ball = Shoot();
		Hit(ball, "Goal");
		// Either of the two crack prefabs may be chosen.
		GameObject crack = Find("GlassCrack1(Clone)") ?? Find("GlassCrack2(Clone)");
		Assert.Equal(new Vector3(0, 1, 6), crack.transform.position);
		Assert.InRange(crack.transform.rotation.eulerAngles.x, 269.9f, 270.1f);
		Assert.Equal("glassSound", Find("One shot audio").audio.clip.name);
		Assert.Equal("animUIDynamicScale", Find("GoalPlane").animation.playing);
		Assert.Equal("balls4", TextureOf("BallsUI"));
		Assert.Equal(1, Score().scoreMultiplier);
		Assert.Equal("x1", TextureOf("MultiplierBar"));
		Assert.Equal(vibrations + 1, Handheld.vibrations);
		Assert.False(ball);
		Host.Step();
		Assert.NotEqual(rest, Camera.main.transform.position);

		OptionsManager.isVibration = false;
		// Three more goals with vibration off; the vibration count must stay one above its start.
		for(int i = 0; i < 3; i++) Hit(Shoot(), "Goal");
		Assert.Equal(vibrations + 1, Handheld.vibrations);
		// After four goals no game-over menu appears; the fifth leaves zero balls, and the menu
		// should appear between 95 and 105 frames later, with the pause button gone, time stopped
		// and one interstitial asked for.
		Host.Step(105);
		Assert.Null(Find("GameOverMenu"));
		Hit(Shoot(), "Goal");
		Assert.Equal("balls0", TextureOf("BallsUI"));
		Host.Step(95);
		Assert.Null(Find("GameOverMenu"));
		Host.Step(10);
		Assert.Null(Find("PauseButton"));
		Assert.NotNull(Find("GameOverMenu"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(interstitials + 1, HZInterstitialAd.asked);
	}

	[Fact]
	public void Job10_GloveGroundOut(){
		Load("GameScene");
		GameObject ball = Shoot();
		Hit(ball, "Glove");
		Assert.Equal("animGloveWobble", Find("Glove").animation.playing);
		Assert.Equal("gloveSound", ball.audio.clip.name);
		Assert.True(ball.audio.isPlaying);
		Hit(ball, "Ground");
		Assert.Equal("ballSound", ball.audio.clip.name);
		Assert.InRange(ball.audio.pitch, 0.8f, 1.2f);
		// A trigger with the Out object should show the out banner and destroy the ball.
		Host.Send(ball, "OnTriggerEnter", Find("Out").collider);
		Assert.Equal("animUIDynamicScale", Find("OutPlane").animation.playing);
		Assert.False(ball);
	}

	[Fact]
	public void Job11_GloveControl(){
		Load("GameScene");
		Transform gloves = Find("Gloves").transform;
		// A touch that begins should not move the gloves; only a moved touch carries them to the
		// point, tilting each glove only around z.
		Scenes.Touch(Camera.main, new Vector3(1, 2, 5), TouchPhase.Began, 1);
		Assert.Equal(new Vector3(0, 0, 5), gloves.position);
		Scenes.Touch(Camera.main, new Vector3(1, 2, 5), TouchPhase.Moved, 1);
		Assert.Equal(1f, gloves.position.x, 3);
		Assert.Equal(2f, gloves.position.y, 3);
		Assert.Equal(5f, gloves.position.z);
		GloveControls controls = Find("Gloves").GetComponent<GloveControls>();
		foreach(Transform glove in new[] { controls.gloveLeft, controls.gloveRight }){
			Assert.Equal(0f, glove.rotation.x, 5);
			Assert.Equal(0f, glove.rotation.y, 5);
			Assert.InRange(Math.Abs(glove.rotation.z), 0.1f, 1f);
		}
		// A drag to y -3 should stop the gloves at -1.5.
		Scenes.Touch(Camera.main, new Vector3(1, -3, 5), TouchPhase.Moved, 1);
		Assert.Equal(-1.5f, gloves.position.y);
	}

	[Fact]
	public void Job12_PauseMenu(){
		Load("GameScene");
		int interstitials = HZInterstitialAd.asked;
		// x 102.5 lies far from every button, so this touch should open nothing.
		TouchNothing(102.5f, 1);
		Assert.Null(Find("PauseMenu"));
		Scenes.Tap("PauseButton");
		// A moved touch over the pause button should leave the pause menu open.
		Scenes.Touch(Scenes.UICamera(), Find("PauseButton").transform.position, TouchPhase.Moved, 1);
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(interstitials + 1, HZInterstitialAd.asked);
		Scenes.Tap("ResumeButton");
		Assert.Null(Find("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		GameObject score = Find("Score");
		Scenes.Tap("PauseButton");
		Scenes.Tap("RestartButton");
		// Restart should reload the level, destroying the old Score object, with the time scale
		// back at 1.
		Assert.False(score);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Scenes.Tap("PauseButton");
		Scenes.Tap("MenuButton");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job13_Scenery(){
		Load("GameScene");
		// After 38 frames the flags should show flag1, then every 26 frames, 0.52 seconds, the
		// next texture, wrapping back to flag1.
		Host.Step(12);
		foreach(string flag in new[] { "flag1", "flag2", "flag3", "flag1" }){
			Host.Step(26);
			Assert.Equal(flag, TextureOf("Flag1"));
			Assert.Equal(flag, TextureOf("Flag2"));
		}
		// Exactly two torch clones should exist, each within 10 units of a TorchPosition.
		GameObject[] torches = Host.scene.Where(o => o.name.StartsWith("Torch") && o.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(2, torches.Length);
		Assert.All(torches, t => Assert.Contains(GameObject.FindGameObjectsWithTag("TorchPosition"), p => Distance(p.transform.position, t.transform.position) <= 10));
		Hit(Shoot(), "Goal");
		GameObject crack = Host.scene.First(o => o.name.StartsWith("GlassCrack"));
		Host.Send(crack, "Destroy");
		Assert.False(crack);
	}

	[Fact]
	public void Job14_EditorTimeKeys(){
		Load("GameScene");
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The console is captured to read the time-scale lines the keys print.
		Console.SetOut(log);
		// The keys should work only on editor platforms: on Android the press changes and prints
		// nothing, so the log reads 2 and 1 from the Windows plus and minus, then 2, 3 and 1 on
		// the OSX editor, where multiply returns to 1.
		Press(KeyCode.KeypadPlus);
		Assert.Equal(1f, Time.timeScale);
		Application.platform = RuntimePlatform.WindowsEditor;
		Press(KeyCode.KeypadPlus);
		Assert.Equal(2f, Time.timeScale);
		Press(KeyCode.KeypadMinus);
		Assert.Equal(1f, Time.timeScale);
		Application.platform = RuntimePlatform.OSXEditor;
		Press(KeyCode.KeypadPlus);
		Press(KeyCode.KeypadPlus);
		Press(KeyCode.KeypadMultiply);
		Console.SetOut(console);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("2 1 2 3 1", log.ToString().Replace("Current Timescale: ", "").Trim().Replace(Environment.NewLine, " "));
	}

	[Fact]
	public void Job15_DeviceSettings(){
		iPhoneKeyboard.autorotateToPortrait = iPhoneKeyboard.autorotateToPortraitUpsideDown = true;
		iPhoneKeyboard.autorotateToLandscapeLeft = iPhoneKeyboard.autorotateToLandscapeRight = true;
		// The flags are set opposite to what loading the game scene should leave.
		Screen.sleepTimeout = 0;
		Load("GameScene");
		Assert.False(iPhoneKeyboard.autorotateToPortrait || iPhoneKeyboard.autorotateToPortraitUpsideDown);
		Assert.False(iPhoneKeyboard.autorotateToLandscapeLeft || iPhoneKeyboard.autorotateToLandscapeRight);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}
}
