using UnityEngine;

public class FlagManager : MonoBehaviour {
	
	public float animationDelay = 0.5f;
	public Texture[] flagTextures;
	
	private int i;
	/// <summary>
	/// This holds the time of the last frame change.
	/// </summary>
	private float animationCounter;
	
	private GameObject[] flags;
	
	/**
	 * Initialization. Function called before Start().
	 * Gets references to all required scripts at start.
	 */
	public virtual void Awake(){
		//Get all flags
		flags = GameObject.FindGameObjectsWithTag("Flag");
		animationCounter = Time.time;
	}
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
		// Advances one texture frame every animationDelay seconds. Every flag shows the same
		// frame.
		if(Time.time > animationCounter + animationDelay){
			UpdateFlagAnimation();
			i++;
			animationCounter = Time.time;
		}
	}
	
	public virtual void UpdateFlagAnimation(){
		foreach(GameObject flag in flags){
			// Wraps the index before it is used, so flagTextures must not be empty.
			if(i>=flagTextures.Length) i= 0;
			// sharedMaterial changes the material shared by every renderer that uses it, not a
			// copy per flag.
			flag.renderer.sharedMaterial.mainTexture = flagTextures[i];
		}
	}
}
