using UnityEngine;
using System.Collections;

public class UIBallController : MonoBehaviour {
 		
	public GameObject ballsUI;
	public Texture[] ballTextures;
	/// <summary>
	/// This also indexes ballTextures, which needs entries 0 through 5 for the default of 5.
	/// </summary>
	public int currentBallCount = 5;
	
	public GameObject gameOverMenu;
	
	private GameObject pauseButton;
	private ScoreController scoreControllerScript;

	
	/**
	 * Start is called only once at the beginning of the execution of this script.
	 */
	public virtual void Start(){
		ballsUI.renderer.material.mainTexture = ballTextures[currentBallCount];
		pauseButton = GameObject.Find("PauseButton");
		scoreControllerScript = GameObject.Find("Score").GetComponent<ScoreController>();
	}
	
	/**
	 * Removes specified amount of balls from current ball count
	 */
	public virtual void RemoveBall(int amount){
		currentBallCount -= amount;
		ballsUI.renderer.material.mainTexture = ballTextures[currentBallCount];
		
		//Game over check
		if(currentBallCount == 0){
			// Game over starts exactly when the count reaches 0.
			StartCoroutine(GameOver());	
		}
	}
	
	public virtual int GetNumberOfBalls(){
		return currentBallCount;
	}
	
	public virtual IEnumerator GameOver(){
		// WaitForSeconds uses scaled time, so the 2-second delay passes before timeScale is set to
		// 0 below.
		yield return new WaitForSeconds(2);
		Object.Destroy(pauseButton);
		gameOverMenu.SetActiveRecursively(true);
		Time.timeScale=0;
		HZInterstitialAd.show("");
	}
}
