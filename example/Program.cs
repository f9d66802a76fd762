// The start: does Unity's part for one short game on the stand-in engine (scenes, frames, animation events,
// collisions, the player's taps) and prints what the player sees.
using System;
using UnityEngine;

public static class Program {
	public static void Main(){
		Scenes.Register();
		Host.Load("MenuScene");
		Host.Step();

		//The intro: the events of "animMainMenuCamera", in order
		GameObject menuCamera = GameObject.Find("MenuCamera");
		foreach(string e in new[] { "StartMusic", "AnimateLogo", "PulseLogo", "AnimatePlayButton", "AnimateOptionsButton", "AnimateGameCenterButton", "DestroyFadeInPlane" }){
			Host.Step(50);
			Fire(menuCamera, e);
		}
		Console.WriteLine("Menu: music playing " + GameObject.Find("Music").audio.isPlaying + ", fade-in gone " + !GameObject.Find("FadeIn"));

		//Options: both toggles, a drag of the gloves down, OK
		foreach(string button in new[] { "Options", "VibrationOff", "VibrationOn", "CountdownOff", "CountdownOn" }) Scenes.Tap("button" + button);
		Scenes.Touch(Scenes.UICamera(), new Vector3(-2, -1.2f, -1), TouchPhase.Moved, 1);
		Console.WriteLine("Options: vibration " + OptionsManager.isVibration + ", countdown " + OptionsManager.isCountdown + ", gloves at " + GameObject.Find("Gloves").transform.localPosition.y);
		Scenes.Tap("buttonOK");
		Console.WriteLine("Options closed: " + !GameObject.Find("OptionsMenu") + ", gloves centred " + OptionsManager.isGloveCentered);

		Scenes.Tap("buttonPlay");

		//The countdown's events
		GameObject countdown = GameObject.Find("Countdown");
		for(int i = 0; i < 4; i++){
			Fire(countdown, "SetTextureTo", i);
			Fire(countdown, "PlayAudio", new AudioClip { name = "beep" + i });
			Console.WriteLine("Countdown shows " + countdown.renderer.material.mainTexture.name);
			Host.Step(40);
		}
		Fire(countdown, "SetToDone");
		Console.WriteLine("Gloves at " + GameObject.Find("Glove").transform.localPosition.y);

		//The shots, each through the kick's events: a save, a save after a glove and the ground, a ball out
		Shoot("Saved", ball => Host.Step(110));
		Shoot("Saved after the glove and the ground", ball => {
			Hit(ball, "Glove");
			Hit(ball, "Ground");
			Host.Step(110);
		});
		Shoot("Out", ball => Fire(ball, "OnTriggerEnter", GameObject.Find("Out").collider));

		//A drag of the gloves, then pause and resume
		Scenes.Touch(Camera.main, new Vector3(1, 1, 5), TouchPhase.Moved, 1);
		Console.WriteLine("Gloves dragged to y " + GameObject.Find("Gloves").transform.position.y);
		Scenes.Tap("PauseButton");
		Console.Write("Paused: time scale " + Time.timeScale);
		Scenes.Tap("ResumeButton");
		Console.WriteLine(", resumed: " + Time.timeScale);

		//Goals until the last ball, then the game over
		for(int i = 0; i < 5; i++)
			Shoot("Goal", ball => Hit(ball, "Goal"));
		Console.WriteLine("Game over: menu shown " + (bool)GameObject.Find("GameOverMenu") + ", pause button gone " + !GameObject.Find("PauseButton") + ", time scale " + Time.timeScale);
	}

	/** Fires an animation event or reports a collision, as Unity would */
	private static void Fire(GameObject o, string method, params object[] args){
		Console.WriteLine("> " + o.name + "." + method);
		Host.Send(o, method, args);
	}

	/** Reports the ball's collision with the named object */
	private static void Hit(GameObject ball, string name){
		Fire(ball, "OnCollisionEnter", new Collision(GameObject.Find(name).collider, new Vector3(0, 1, 6)));
	}

	/** One kick: its events, what befalls the ball, then the shooter's wait */
	private static void Shoot(string outcome, Action<GameObject> play){
		GameObject shooter = GameObject.Find("Shooter");
		Fire(shooter, "ShowBall");
		Fire(shooter, "ShootOnce");
		Fire(shooter, "HideBall");
		Host.Step(10);
		play(GameObject.Find("Ball(Clone)"));
		Fire(shooter, "UpdateAnimation");
		Host.Step(160);
		Console.WriteLine(outcome + ": score " + GameObject.Find("Score").GetComponent<TextMesh>().text + " " + GameObject.Find("GainedScore").GetComponent<TextMesh>().text
			+ ", balls " + GameObject.Find("BallsUI").renderer.material.mainTexture.name + ", multiplier " + GameObject.Find("MultiplierBar").renderer.material.mainTexture.name);
	}
}
