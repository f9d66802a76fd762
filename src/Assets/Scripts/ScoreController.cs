using UnityEngine;

public class ScoreController : MonoBehaviour {
	
	/// <summary>
	/// BallController reads and writes this directly.
	/// </summary>
	public int scoreMultiplier;
	public TextMesh gainedScoreText;
	
	private int currentScore;
	
	private TextMesh textMesh;
	
	/**
	 * Initialization. Function called before Start().
	 * Gets references to all required scripts at start.
	 */
	public virtual void Awake(){
		textMesh = gameObject.GetComponent<TextMesh>();
	}
	
	/**
	 * Adds score to current score, according to scoreMultiplier
	 */
	public virtual void AddScore(int amount){
		//Update current score only if score multiplier is not 0
		if(scoreMultiplier != 0){
			// A multiplier of 0 scores as 1. For example, 50 at x3 adds 150.
			currentScore += amount * scoreMultiplier;
		}
		else currentScore += amount;
		
		//Update score text
		textMesh.text = currentScore.ToString();
		
		//Update gained score text
		gainedScoreText.text = "+" + (amount * scoreMultiplier).ToString() + " ( x" + scoreMultiplier.ToString() + " )";
	}
	
	/**
	 * Gets the current score
	 */
	public virtual int GetScore(){
		return currentScore;
	}
}
