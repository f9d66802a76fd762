/*
 * Keeps the game-wide option flags in static fields that other scripts read without a reference,
 * and every frame repaints the on/off button pairs so the selected side shows the active texture.
 */
using UnityEngine;

public class OptionsManager : MonoBehaviour {	
	
	public Texture2D texOnNormal; 
	public Texture2D texOnActive;
	public Texture2D texOffNormal;
	public Texture2D texOffActive;
	
	public Renderer vibrationOnButton;
	public Renderer vibrationOffButton;	
	public Renderer countdownOnButton;
	public Renderer countdownOffButton;
	
	public static bool isVibration = true;
	public static bool isCountdown = true;
	/// <summary>
	/// No initializer, so it starts false; only vibration and countdown begin on.
	/// </summary>
	public static bool isGloveCentered;
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update() {
		UpdateButtonTextures();
	}
	public virtual void UpdateButtonTextures(){
		// Each pair gets one active texture: with vibration off, On shows texOnNormal and Off
		// shows texOffActive.
		if(isVibration){ 
			vibrationOnButton.material.mainTexture = texOnActive;
			vibrationOffButton.material.mainTexture = texOffNormal;
		}
		else {
			vibrationOnButton.material.mainTexture = texOnNormal;
			vibrationOffButton.material.mainTexture = texOffActive;
		}
		
		if(isCountdown){
			countdownOnButton.material.mainTexture = texOnActive;
			countdownOffButton.material.mainTexture = texOffNormal;
		}
		else {
			countdownOnButton.material.mainTexture = texOnNormal;
			countdownOffButton.material.mainTexture = texOffActive;
		}
	}
}
