// The game's two scenes, built in code as Unity would load them (placeholder art), and the player's finger.
using UnityEngine;

/// <summary>
/// Builds the menu and game scenes in code and stands in for the player's finger. Register hands
/// both builders to Host by name. Each builder creates GameObjects through the Make, Picture and
/// Button helpers, adds the game's components and fills their fields with the objects, textures,
/// clips and sounds they use. Touch writes one frame of touch and mouse input and steps the host
/// once, and Tap aims such a touch at a named object's centre through the UI camera.
/// </summary>
public static class Scenes {
	/** Registers both scenes with the engine, "MenuScene" first */
	public static void Register(){
		Host.AddScene("MenuScene", BuildMenu);
		Host.AddScene("GameScene", BuildGame);
	}

	/** The player's finger on a world point as the camera sees it, for one frame; Unity reports it as the mouse too */
	public static void Touch(Camera camera, Vector3 point, TouchPhase phase, int taps){
		// Input is set before Host.Step so the frame it runs sees one touch. The screen point's z
		// is the depth from the camera: a point at z 0 seen from a camera at z -5 gives 5.
		Input.touches = new[] { new Touch { phase = phase, tapCount = taps } };
		Input.mousePosition = camera.WorldToScreenPoint(point);
		Input.mouseHeld = true;
		Host.Step();
	}

	/** The camera through which the scene's buttons are tapped */
	public static Camera UICamera(){
		return GameObject.Find("UICamera").GetComponent<Camera>();
	}

	/** A tap on the named object through the UI camera */
	public static void Tap(string name){
		// Turned back through the same camera's ScreenPointToRay, this screen point starts a ray
		// at the object's own x and y. For example, buttonPlay at (0, -1, 0) gives a ray from (0,
		// -1, -5), so the ray meets the centre of the object's box.
		Touch(UICamera(), GameObject.Find(name).transform.position, TouchPhase.Began, 1);
	}

	private static void BuildMenu(){
		Camera uiCamera = Make("UICamera", null, 0, 0, -5).AddComponent<Camera>();
		GameObject menuCamera = Make("MenuCamera", null, 0, 0, -10);
		// Only this camera is tagged, so Camera.main, which takes the first tagged object with a
		// Camera, is the menu camera and not the UI camera.
		menuCamera.tag = "MainCamera";
		menuCamera.AddComponent<Camera>();
		Clips(menuCamera, 20, "animMainMenuCamera").Play();
		Make("FadeIn", menuCamera, 0, 0, 1).AddComponent<Renderer>();
		menuCamera.AddComponent<CameraShake>();
		Mainmenu menu = menuCamera.AddComponent<Mainmenu>();
		menu.UICamera = uiCamera;
		menu.logo = Make("Logo", null, 0, 2.5f, 0);
		Clips(menu.logo, 1, "animMenuLogo", "animLogoPulse");
		Sound(menu.logo, "logoSound");
		menu.playButton = MenuButton("Play", -1);
		menu.optionsButton = MenuButton("Options", -2);
		menu.gameCenterButton = MenuButton("GameCenter", -3);
		menu.music = Sound(Make("Music", null, 0, 0, 0), "menuMusic");

		// At z -1 the options panel lies in front of the menu buttons: a ray from z -5 reaches its
		// boxes 3.5 units out, against 4.5 for buttons at z 0, and Raycast keeps the nearest.
		menu.optionsMenu = Make("OptionsMenu", null, 0, 0, -1);
		OptionsManager options = menu.optionsMenu.AddComponent<OptionsManager>();
		options.texOnNormal = Tex("onNormal");
		options.texOnActive = Tex("onActive");
		options.texOffNormal = Tex("offNormal");
		options.texOffActive = Tex("offActive");
		options.vibrationOnButton = Button("buttonVibrationOn", menu.optionsMenu, -1, 2, 1.5f, 0.8f).renderer;
		options.vibrationOffButton = Button("buttonVibrationOff", menu.optionsMenu, 1, 2, 1.5f, 0.8f).renderer;
		options.countdownOnButton = Button("buttonCountdownOn", menu.optionsMenu, -1, 1, 1.5f, 0.8f).renderer;
		options.countdownOffButton = Button("buttonCountdownOff", menu.optionsMenu, 1, 1, 1.5f, 0.8f).renderer;
		Button("buttonOK", menu.optionsMenu, 2, -4, 1.5f, 0.8f);
		Button("Gloves", menu.optionsMenu, -2, -1, 1.5f, 1);
		menu.optionsMenu.SetActiveRecursively(false);
	}

	private static void BuildGame(){
		GameObject camera = Make("MainCamera", null, 0, 0, -5);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();
		camera.AddComponent<TimeSpeedController>();
		camera.AddComponent<iPhoneDeviceSettings>();

		//The UI stands apart, where only the UI camera sees it
		Camera uiCamera = Make("UICamera", null, 100, 0, -5).AddComponent<Camera>();
		// UI children sit 100 units along x, so PauseButton at local (2.5, 4.5) is at world
		// (102.5, 4.5, 0), straight ahead of the UI camera at x 100.
		GameObject ui = Make("UI", null, 100, 0, 0);
		Clips(Make("SavedPlane", ui, 0, 1, 0), 1, "animUIDynamicScaleShort");
		Clips(Make("GoalPlane", ui, 0, 1, 0), 1, "animUIDynamicScale");
		Clips(Make("OutPlane", ui, 0, 1, 0), 1, "animUIDynamicScale");
		UIBallController balls = Picture("BallsUI", ui, -2, 4.5f).AddComponent<UIBallController>();
		balls.ballsUI = balls.gameObject;
		balls.ballTextures = Textures("balls", 0, 1, 2, 3, 4, 5);
		UIMultiplierController multiplier = Picture("MultiplierBar", ui, 0, -4.5f).AddComponent<UIMultiplierController>();
		multiplier.multiplierUI = multiplier.gameObject;
		// The numbers jump from 5 to 10, so the last of the six textures, index 5, is x10.
		multiplier.multiplierTextures = Textures("x", 1, 2, 3, 4, 5, 10);
		GameObject score = Make("Score", ui, 0, 4.5f, 0);
		score.AddComponent<TextMesh>().text = "0";
		ScoreController scoreController = score.AddComponent<ScoreController>();
		scoreController.scoreMultiplier = 1;
		scoreController.gainedScoreText = Make("GainedScore", ui, 0, 3.5f, 0).AddComponent<TextMesh>();
		Button("PauseButton", ui, 2.5f, 4.5f, 0.8f, 0.8f);
		UITouchControls touchControls = ui.AddComponent<UITouchControls>();
		touchControls.rayCamera = uiCamera;
		touchControls.pauseMenu = Make("PauseMenu", ui, 0, 0, -1);
		Button("ResumeButton", touchControls.pauseMenu, 0, 1, 2, 0.8f);
		Button("RestartButton", touchControls.pauseMenu, 0, 0, 2, 0.8f);
		Button("MenuButton", touchControls.pauseMenu, 0, -1, 2, 0.8f);
		touchControls.pauseMenu.SetActiveRecursively(false);
		balls.gameOverMenu = Picture("GameOverMenu", ui, 0, 0);
		balls.gameOverMenu.SetActiveRecursively(false);

		GameObject countdown = Picture("Countdown", ui, 0, 0);
		Clips(countdown, 3, "animCountdown");
		CountdownMethods countdownMethods = countdown.AddComponent<CountdownMethods>();
		// Listed from 3 down, so index 0 holds countdown3 and index 3 holds countdown0.
		countdownMethods.countdownTextures = Textures("countdown", 3, 2, 1, 0);

		GameObject shooter = Make("Shooter", null, 0, 0, 20);
		Shot shot = shooter.AddComponent<Shot>();
		// One Animation fills both fields. animKick is added first, so Play with no name starts
		// the kick, and both clips run 1.5 seconds.
		shot.animationTarget = countdownMethods.shooterAnimation = Clips(shooter, 1.5f, "animKick", "angry");
		shot.speed = 15;
		shot.swerveRange = new Vector2(2, 5);
		shot.instantiateTransform = Picture("HeldBall", shooter, 0, 0.5f).transform;
		shot.instantiateTransform.renderer.enabled = false;
		GameObject ball = Picture("Ball", null, 0, 0);
		ball.AddComponent<Collider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<AudioSource>();
		BallController ballController = ball.AddComponent<BallController>();
		ballController.swerveAmount = 3;
		ballController.gloveSound = new AudioClip { name = "gloveSound" };
		ballController.ballSound = new AudioClip { name = "ballSound" };
		ballController.glassSound = new AudioClip { name = "glassSound" };
		ballController.glassCrack = new[] { Crack("GlassCrack1"), Crack("GlassCrack2") };
		shot.ball = Host.Prefab(ball);
		shot.ballShadow = Picture("BallShadow", null, 0, -10).AddComponent<FollowTarget>();
		shot.ballShadow.offset = new Vector3(0, -1, 0);

		GameObject gloves = Make("Gloves", null, 0, 0, 5);
		GloveControls gloveControls = gloves.AddComponent<GloveControls>();
		gloveControls.yLimit = -1.5f;
		// Both gloves are named Glove and sit half a unit either side of the Gloves centre at z 5,
		// each a 1 by 1 box with a collider.
		gloveControls.gloveLeft = Clips(Button("Glove", gloves, -0.5f, 0, 1, 1), 0.5f, "animGloveWobble").transform;
		gloveControls.gloveRight = Clips(Button("Glove", gloves, 0.5f, 0, 1, 1), 0.5f, "animGloveWobble").transform;
		gloveControls.glovesTarget = Make("GlovesTarget", gloves, 0, 1.5f, 0).transform;
		Make("Goal", null, 0, 0, 6).AddComponent<Collider>();
		Make("Ground", null, 0, -3, 10).AddComponent<Collider>();
		Make("Out", null, 0, 0, 0).AddComponent<Collider>();

		for(int i = 1; i <= 2; i++){
			// i = 1 gives Flag1 at x -2 and TorchPosition1 at x -20. i = 2 gives Flag2 at x 2 and
			// TorchPosition2 at x 20, both at z 30.
			Picture("Flag" + i, null, i * 4 - 6, 4).tag = "Flag";
			Make("TorchPosition" + i, null, i * 40 - 60, 0, 30).tag = "TorchPosition";
		}
		Make("Flags", null, 0, 0, 0).AddComponent<FlagManager>().flagTextures = Textures("flag", 1, 2, 3);
		Make("Torches", null, 0, 0, 0).AddComponent<TorchManager>().torches = new[] { Host.Prefab(Picture("Torch1", null, 0, 0)), Host.Prefab(Picture("Torch2", null, 0, 0)) };
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are taken relative to the parent. With
	/// a null parent they are world coordinates.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, float x, float y, float z){
		GameObject o = new GameObject(name);
		if(parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	private static GameObject Picture(string name, GameObject parent, float x, float y){
		GameObject o = Make(name, parent, x, y, 0);
		o.AddComponent<Renderer>();
		return o;
	}

	/** A button that a ray meets: a box of the given width and height */
	private static GameObject Button(string name, GameObject parent, float x, float y, float width, float height){
		// Raycast sizes the box from localScale alone, so a width of 1.5 reaches 0.75 either side
		// of the centre, whatever the parent's scale.
		GameObject o = Picture(name, parent, x, y);
		o.transform.localScale = new Vector3(width, height, 1);
		o.AddComponent<Collider>();
		return o;
	}

	private static GameObject MenuButton(string name, float y){
		return Clips(Button("button" + name, null, 0, y, 2, 0.8f), 1, "anim" + name + "Button").gameObject;
	}

	private static GameObject Crack(string name){
		GameObject crack = Picture(name, null, 0, 0);
		Clips(crack, 2, "animGlassCrack");
		crack.AddComponent<GlassCrack>();
		return Host.Prefab(crack);
	}

	/// <summary>
	/// Every clip gets the same length. A name added twice keeps its first place for Play with no
	/// name but gets a fresh state.
	/// </summary>
	private static Animation Clips(GameObject o, float length, params string[] names){
		Animation animation = o.AddComponent<Animation>();
		foreach(string name in names) animation.AddClip(name, length);
		return animation;
	}

	private static AudioSource Sound(GameObject o, string clip){
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	private static Texture2D Tex(string name){
		return new Texture2D { name = name };
	}

	private static Texture2D[] Textures(string prefix, params int[] numbers){
		// Each number is appended to the prefix as text: Textures("x", 1, 10) gives x1 and x10.
		return System.Array.ConvertAll(numbers, n => Tex(prefix + n));
	}
}
