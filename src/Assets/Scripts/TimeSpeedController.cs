using UnityEngine;

public class TimeSpeedController : MonoBehaviour {
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
		//Add controls to user control for testing purposes
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor ){
			// Editor only. Minus steps by 1, so from 1 it reaches 0, which freezes scaled time.
			// Multiply restores 1.
			if(Input.GetKeyDown(KeyCode.KeypadPlus)){
				Time.timeScale += 1;
				Debug.Log("Current Timescale: " + Time.timeScale);
			}
			else if(Input.GetKeyDown(KeyCode.KeypadMinus)){
				Time.timeScale -= 1;
				Debug.Log("Current Timescale: " + Time.timeScale);
			}
			else if(Input.GetKeyDown(KeyCode.KeypadMultiply)){
				Time.timeScale = 1;
				Debug.Log("Current Timescale: " + Time.timeScale);
			}
		}
	}
}
