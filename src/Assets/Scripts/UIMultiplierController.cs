/*
 * Shows the score multiplier by swapping a single texture on multiplierUI, with currentMultiplier
 * holding the value last given.
 */
using UnityEngine;

public class UIMultiplierController : MonoBehaviour {
 		
	public GameObject multiplierUI;
	public Texture[] multiplierTextures;
	public int currentMultiplier;
	 
	/**
	 * Start is called only once at the beginning of the execution of this script
	 */
	public virtual void Start(){
		multiplierUI.renderer.material.mainTexture = multiplierTextures[currentMultiplier];
	}
	
	public virtual void SetMultiplier(int val){
		currentMultiplier = val;
		// Maps 1 to 5 onto indices 0 to 4 and 10 onto index 5, so 3 shows multiplierTextures[2];
		// any other value is stored but leaves the texture unchanged.
		switch(currentMultiplier){
			case 1:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[0];
				break;
			case 2:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[1];
				break;
			case 3:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[2];
				break;
			case 4:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[3];
				break;
			case 5:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[4];
				break;
			case 10:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[5];
				break;
		}
	}
	
	/// <summary>
	/// Uses the new value directly as the texture index, so it must stay within multiplierTextures.
	/// </summary>
	public virtual void RemoveMultiplier(int amount){
		currentMultiplier -= amount;
		multiplierUI.renderer.material.mainTexture = multiplierTextures[currentMultiplier];
	}
	
	public virtual void AddMultiplier(int amount){
		currentMultiplier += amount;
		multiplierUI.renderer.material.mainTexture = multiplierTextures[currentMultiplier];
	}
	
	public virtual int GetMultiplierAmount(){
		return currentMultiplier;
	}
}
