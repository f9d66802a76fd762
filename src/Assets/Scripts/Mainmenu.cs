using UnityEngine;

/// <summary>
/// Runs the menu intro and handles menu buttons by raycasting from UICamera. The Animate methods
/// use flags so that each plays once.
/// </summary>
public class Mainmenu : MonoBehaviour {
	
	public Camera UICamera;
	
	public GameObject logo;
	public GameObject playButton;
	public GameObject optionsButton;
	public GameObject gameCenterButton;
	
	public GameObject optionsMenu;
	public AudioSource music;
	
	private bool logoPlayed;
	private bool playPlayed;
	private bool optionsPlayed;
	private bool gameCenterPlayed;
	private bool musicStarted;
	
	private GameObject fadeInPlane;
	
	private bool isAnimationSkipped;
	
	private float offsetLastPosition;
	 
	/**
	 * Start is called only once at the beginning of the execution of this script
	 */
	public virtual void Start(){
		//Get a reference to the fade in plane in Start instead of in Awake
		fadeInPlane = transform.Find("FadeIn").gameObject;
		
		//Show ad
		HZInterstitialAd.show("");
		HZVideoAd.show("");
	}
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
	    UpdateMouseBehaviour();
		
		//Skip the animation and music if we double tap on the device
		if(Input.touchCount > 0){ 
        	// A tap count above 1 is a double tap. SkipAnimation guards itself against repeats.
        	if(Input.GetTouch(0).tapCount > 1){
				SkipAnimation();
			}
		}
	}
	
	public virtual void UpdateMouseBehaviour(){
		// GetMouseButton is true every frame while held, so the hit button acts again each frame.
		// This is what lets the Gloves drag.
		if(Input.GetMouseButton(0)){
			RaycastHit hit = new RaycastHit();
			Ray ray = UICamera.ScreenPointToRay(Input.mousePosition);
			// The ray is 10 units long, so only objects within that distance of UICamera respond.
			if(Physics.Raycast(ray, out hit, 10)){
				// Dispatch is by object name. A renamed button stops responding.
				switch(hit.transform.name){
					case "buttonPlay":
						Application.LoadLevel("GameScene");
						break;
					case "buttonOptions":
						//Enable options menu
						optionsMenu.SetActiveRecursively(true);
						break;
					case "buttonGameCenter":
						Application.OpenURL("market://details?id=com.example.goalkeeper");
						break;	
					case "buttonVibrationOn":
						//Turn on vibration
						OptionsManager.isVibration = true;
						break;	
					case "buttonVibrationOff":
						//Turn off vibration
						OptionsManager.isVibration = false;
						break;	
					case "buttonCountdownOn":
						//Turn on countdown
						OptionsManager.isCountdown = true;
						break;	
					case "buttonCountdownOff":
						//Turn off countdown
						OptionsManager.isCountdown = false;
						break;
					case "buttonOK":
						//for the saving of Glove's Center position preferences
						if (offsetLastPosition < -1.06f){
							OptionsManager.isGloveCentered = true;
						}
						else {
							OptionsManager.isGloveCentered = false;
						}
						optionsMenu.SetActiveRecursively(false);
						break;
					case "Gloves":
					//allows the touching and dragging of the Gloves in Settings by using up and down movement
						float posY = UICamera.ScreenToWorldPoint(Input.mousePosition).y;
						Vector3 glovesPosition = hit.transform.position;
						glovesPosition.y = posY;
						hit.transform.position = glovesPosition;
						
						//prepare offset for Ok button and saving of position
						offsetLastPosition = hit.transform.localPosition.y;
						Vector3 glovesLocalPosition = hit.transform.localPosition;
						// Clamps the local y to the range -1.27 to -0.85.
						if (glovesLocalPosition.y <= -1.27f){
							glovesLocalPosition.y = -1.27f; //lower limit for Gloves, going lower will expose the BGPlane in the Options Menu
			 				hit.transform.localPosition = glovesLocalPosition;
						}
						else if (glovesLocalPosition.y >= -0.85f){  
							glovesLocalPosition.y = -0.85f; //upper limit for Gloves, going higher will expose the bar
							hit.transform.localPosition = glovesLocalPosition;
						}
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Like the Animate methods, this can be called repeatedly but acts only once.
	/// </summary>
	public virtual void StartMusic(){
		if(!musicStarted){
			music.Play();
			musicStarted = true;
		}
	}
	
	public virtual void AnimateLogo(){		
		if(!logoPlayed){
			// The request of 100 is clamped to the camera's maximumMagnitude.
			CameraShake.IncreaseMagnitude(100);
			
			//Play rotation animations of logo
			logo.animation.Play("animMenuLogo");
			logo.audio.Play();
			logoPlayed = true;
		}
	}
	
	public virtual void PulseLogo(){		
		//Play pulse animation of logo
		logo.animation.Play("animLogoPulse");
	}
	
	public virtual void AnimatePlayButton(){
		if(!playPlayed){
			//Play play button animation
			playButton.animation.Play("animPlayButton");
			playPlayed = true;
		}
	}
	
	public virtual void AnimateOptionsButton(){
		if(!optionsPlayed){
			//Play option button animation
			optionsButton.animation.Play("animOptionsButton");
			optionsPlayed = true;
		}
	}
	
	public virtual void AnimateGameCenterButton(){
		if(!gameCenterPlayed){
			//Play game center animation
			gameCenterButton.animation.Play("animGameCenterButton");
			gameCenterPlayed = true;
		}
	}
	
	/**
	 * Destroys the fade to black plane to reveal the scene
	 */
	public virtual void DestroyFadeInPlane(){
		//Destroy the white fade in plane
		Object.Destroy(fadeInPlane);
	}
	
	/**
	 * Using continuous double tap, the animation and music at start
	 * will be skipped and the movable pieces that are usually
	 * animated will be animated instead
	 */
	public virtual void SkipAnimation(){
		//Check if running for the first time
		//Also check if the music and animation is somewhere before playing buttons
		if(!isAnimationSkipped && music.timeSamples < 520000 && animation["animMainMenuCamera"].time < 12f){
			// This runs once, and only while the music is before sample 520000 and the camera
			// animation is before 12 seconds. Both are jumped to those marks together.
			DestroyFadeInPlane();
			//Set animation time until where the play/options/gc buttons animation begins
			animation["animMainMenuCamera"].time = 12f;
			
			//Sample the animation to get to that frame
			animation.Sample();
			
			//Set music time such that buttons are animated when skipped
			music.timeSamples = 520000;
			
			//Set flag to run only on continuous tap
			isAnimationSkipped = true;
		}
	}
}
