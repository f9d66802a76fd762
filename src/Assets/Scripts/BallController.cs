using UnityEngine;

/// <summary>
/// Each instance is one kicked ball. It swerves, spins, may earn one save, and ends on the goal,
/// the glove, the ground or the Out trigger.
/// </summary>
public class BallController : MonoBehaviour {
	
	//Instance variable declarations
	public float swerveAmount;
	public GameObject[] glassCrack;

	public AudioClip gloveSound;
	public AudioClip ballSound;
	public AudioClip glassSound;

	private Transform uiTransform;
	private UIBallController ballsUIScript;
	private UIMultiplierController multiplierUIScript;
	private ScoreController scoreControllerScript;
	private float randomForce;
	private float savedCounter;

	
	/**
	 * Initialization. Function called before Start().
	 * Gets references to all required scripts at start.
	 */
	public virtual void Awake () {
		uiTransform = GameObject.Find("UI").transform;
		ballsUIScript = GameObject.Find("BallsUI").GetComponent<UIBallController>();
		multiplierUIScript = GameObject.Find("MultiplierBar").GetComponent<UIMultiplierController>();
		scoreControllerScript = GameObject.Find("Score").GetComponent<ScoreController>();
		
		// The save clock starts at spawn. Shot destroys the ball 3 seconds after it spawns, so the
		// 2-second save check can pass at most once per ball.
		savedCounter = Time.time;
		audio.pitch = Random.Range(0.8f, 1.2f);
	}
	
	/**
	 * Start is called only after Awake() is finished. Used for instantiation only.
	 */
	public virtual void Start(){
		//Get and store random value between 2 doubles for swerve
		randomForce = Random.Range(-swerveAmount, swerveAmount);
	}
	
	/**
	 * FixedUpdate is called at a fixed interval, and is a part of the physics API.
	 * Used to execute physics calculations in a fixed interval.
	 */
	public virtual void FixedUpdate(){
		//Update random force variable to create swerve
		rigidbody.AddForce(new Vector3(randomForce, 0, 0));
		// The swerve decays by 10% each physics step. For example, a force of 5 is about 1.7 after
		// 10 steps, so the curve fades quickly.
		randomForce *= 0.9f;
		
		//Update rotation
		Quaternion deltaRotation = Quaternion.Euler(new Vector3(0, 1000, 0) * Time.deltaTime);
		deltaRotation.x = deltaRotation.x * 0.005f;
		rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
		
		//Check for saved
		if(Time.time > (savedCounter + 2)){
			//Destroy collider
			Destroy(gameObject.collider);
			
			//Play save plane animation
			uiTransform.Find("SavedPlane").animation.Play("animUIDynamicScaleShort");
			
			//Add score, and modify multiplier if lower than 10
			scoreControllerScript.AddScore(50);
			// The bar is set before the increment below, so it shows the multiplier that AddScore
			// just used for this save's 50 points.
			multiplierUIScript.SetMultiplier(scoreControllerScript.scoreMultiplier);
			// The multiplier is capped at 10. Only a goal resets it to 1.
			if(scoreControllerScript.scoreMultiplier < 10) scoreControllerScript.scoreMultiplier = scoreControllerScript.scoreMultiplier + 1;
			
			//Reset saved counter
			savedCounter = Time.time;
		}
	}
	
	/**
	 * Handles logic for when a collision with another collider has occurred
	 */
	public virtual void OnCollisionEnter(Collision other){
		// Collisions are told apart by collider name only. Renaming the Goal, Glove or Ground
		// objects in the scene stops these branches from running.
		if(other.collider.name == "Goal"){
			//Create the glass cracks
			GameObject glassInstantiate = (GameObject)GameObject.Instantiate(glassCrack[Random.Range(0, glassCrack.Length)], other.contacts[0].point, Quaternion.identity);
			Quaternion crackRotation = glassInstantiate.transform.rotation;
			Vector3 crackAngles = crackRotation.eulerAngles;
			// Only the x angle is overwritten. A Quaternion's euler angles can't be set per
			// component, so they are read, changed and written back.
			crackAngles.x = 270;
			crackRotation.eulerAngles = crackAngles;
			glassInstantiate.transform.rotation = crackRotation;
			
			//Audio
			AudioSource.PlayClipAtPoint(glassSound, transform.position);
			// This adds to any shake already running and is clamped to
			// CameraShake.maximumMagnitude.
			CameraShake.IncreaseMagnitude(2);
			
			//Play goal plane animation
			uiTransform.Find("GoalPlane").animation.Play("animUIDynamicScale");
			
			//Update balls left
			ballsUIScript.RemoveBall(1);
			
			//Reset scoring multiplier
 			scoreControllerScript.scoreMultiplier = 1;
			// A goal always resets the multiplier to 1 and the bar follows.
			multiplierUIScript.SetMultiplier(scoreControllerScript.scoreMultiplier);
			
			// Vibration only happens while the options toggle is on.
			if(OptionsManager.isVibration) Handheld.Vibrate();
			
			//To destroy. this object (The ball) Since we do not want it to stay there
			Destroy(gameObject);
		}
		else if(other.collider.name == "Glove"){
			other.gameObject.animation.Play("animGloveWobble");
			
			//Audio
			audio.clip = gloveSound;
			audio.Play();
		}
		else if(other.collider.name == "Ground"){
 			audio.clip = ballSound;
			// The pitch is re-randomised on every bounce, in the same 0.8 to 1.2 range as at
			// spawn.
			audio.pitch = Random.Range(0.8f, 1.2f);
			audio.Play();
		}
	}
	
	/**
	 * Handles logic for when a collider has entered a trigger
	 */
	public virtual void OnTriggerEnter(Collider col){
		// Going out costs no ball and keeps the multiplier; only a goal does either.
		if(col.name == "Out"){
			//Play out plane animation
			uiTransform.Find("OutPlane").animation.Play("animUIDynamicScale");
			
			//Destroy this ball Because it is out
			Destroy(gameObject);
		}
	}
}
