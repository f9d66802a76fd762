using UnityEngine;
using Xunit;

public class RuleTests : SceneTest {
	[Fact]
	public void ScoreAndMultiplierRules(){
		Load("GameScene");
		// With the multiplier at 0, one shot still adds 50, so the score reads "50".
		Score().scoreMultiplier = 0;
		Shoot();
		Host.Step(101);
		Assert.Equal("50", Text("Score"));
		// At 10 the next shot adds 500 (50 × 10), giving 550, and the multiplier stays 10.
		Score().scoreMultiplier = 10;
		Shoot();
		Host.Step(101);
		Assert.Equal(10, Score().scoreMultiplier);
		Assert.Equal("550", Text("Score"));
		UIMultiplierController bar = Find("MultiplierBar").GetComponent<UIMultiplierController>();
		string[] shown = new string[10];
		for(int m = 1; m <= 10; m++){
			bar.SetMultiplier(m);
			shown[m - 1] = TextureOf("MultiplierBar");
		}
		// Multipliers 6 through 9 still show the x5 texture.
		Assert.Equal(new[] { "x1", "x2", "x3", "x4", "x5", "x5", "x5", "x5", "x5", "x10" }, shown);
	}

	[Fact]
	public void SkipHappensOnceAndNotAfterTwelveSeconds(){
		Load("MenuScene");
		AnimationState camera = Find("MenuCamera").animation["animMainMenuCamera"];
		AudioSource music = Find("Music").audio;
		// Past twelve seconds no skip happens, so FadeIn remains and the music stays at sample 0.
		camera.time = 12.5f;
		TouchNothing(2.5f, 2);
		Assert.NotNull(Find("FadeIn"));
		Assert.Equal(0, music.timeSamples);
		camera.time = 0;
		TouchNothing(2.5f, 2);
		Assert.Equal(12f, camera.time);
		camera.time = 0;
		music.timeSamples = 0;
		// A second skip must not happen, so the camera stays within its first second.
		TouchNothing(2.5f, 2);
		Assert.InRange(camera.time, 0f, 1f);
		Assert.Equal(0, music.timeSamples);
	}
}
