using UnityEngine;

public class UITouchControls : MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
	public Camera rayCamera;
	public GameObject pauseMenu;
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
		//Detect if left click/tap on device
	    if(Input.GetMouseButtonDown(0)){
			// GetMouseButtonDown fires once per press.
			ray = rayCamera.ScreenPointToRay(Input.mousePosition);
			
			//Create the raycast hit and get the object that was hit	
			if(Physics.Raycast (ray, out hit)){
				switch(hit.collider.name){
					case "PauseButton":
						pauseMenu.SetActiveRecursively(true);
						// A timeScale of 0 stops physics and scaled timers, but Update still runs,
						// so Resume still works.
						Time.timeScale=0;
						HZInterstitialAd.show("");
						break;
					case "ResumeButton":
						pauseMenu.SetActiveRecursively(false);
						Time.timeScale=1;
						break;
					case "RestartButton":
						// timeScale is global and survives scene loads, so resetting it after the
						// load call still applies in the reloaded scene.
						Application.LoadLevel(Application.loadedLevel);
						Time.timeScale=1;
						break;
					case "MenuButton":
						Time.timeScale=1;
						Application.LoadLevel("MenuScene");
						break;
				}

			}
		}
	}
}
