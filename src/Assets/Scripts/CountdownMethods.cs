using UnityEngine;

public class CountdownMethods : MonoBehaviour {
	public Texture2D[] countdownTextures;
	public Animation shooterAnimation;
	
	/// <summary>
	/// The flag is static, so it keeps its value across scene loads. Nothing here sets it back to
	/// false.
	/// </summary>
	public static bool isDone;
	
	/**
	 * Start is called only once at the beginning of the execution of this script
	 */	
	public virtual void Start(){
		if(OptionsManager.isCountdown){
			//Play starting animation
			animation.Play();
		}
		else {
			// With the countdown off, the shooter starts immediately.
			isDone = true;
			StartGame();
		}
	}
	
	/// <summary>
	/// val indexes countdownTextures directly and must be below its length.
	/// </summary>
	public virtual void SetTextureTo(int val){
		renderer.material.mainTexture = countdownTextures[val];
	}
	
	public virtual void SetToDone(){
		isDone = true;
		StartGame();
	}
	
	public virtual void StartGame(){
		//Start shooting animation
		shooterAnimation.Play();
	}
	
	public virtual void PlayAudio(AudioClip clip){
		//Play audio when animation is played otherwise actual playing will be delayed
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}
}
