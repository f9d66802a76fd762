using UnityEngine;

public class iPhoneDeviceSettings : MonoBehaviour { //for iOS 6 autorotation bug
	
	/**
	 * Initialization. Function called before Start().
	 * Gets references to all required scripts at start.
	 */
	public virtual void Awake () {
		// Turns off keyboard autorotation in all four orientations.
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		// Keeps the screen from dimming or sleeping while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
