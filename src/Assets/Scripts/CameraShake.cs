using UnityEngine;

/// <summary>
/// There is one shake per scene. Start stores this instance in a static field, and the static
/// IncreaseMagnitude always acts on the last instance whose Start ran.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float maximumMagnitude = 1.0f;
	public float baseTranslationFactor = 0.01f;
	public float baseRotationFactor = 0.01f;
	public float decreaseRate = 1.0f;
	
	private float currentMagnitude;
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	private Transform t;
	public static CameraShake cameraShake;
	
	/**
	 * Start is called only once at the beginning of the execution of this script
	 */
	public virtual void Start(){
		t = transform;
		// Until this line runs, cameraShake is unset, so IncreaseMagnitude cannot be used before
		// Start.
		cameraShake = this;
		originalPosition = t.position;
		originalRotation = t.rotation;
	}
	
	/**
	 * LateUpdate is guaranteed to run after all the Update() methods are finished. 
	 * Code should be handled here whenever changes need to occur after the initial update.
	 */
	public virtual void LateUpdate(){
		//Only shake the camera if a shake is occurring
		if(currentMagnitude > 0){
			//On the main menu scene the starting position is updated here
			//so the shake follows the animated camera
			if(Application.loadedLevelName == "MenuScene"){
				// Only the menu scene re-reads the rest pose every frame. Other scenes shake
				// around the pose captured in Start.
				originalPosition = t.position;
				originalRotation = t.rotation;
			}
			
			//Set camera to original position plus a random offset
			t.position = originalPosition + (Random.insideUnitSphere * baseTranslationFactor * currentMagnitude);
			
			//Reduce currentMagnitude to eventually stop the shake
			currentMagnitude -= decreaseRate * Time.deltaTime; 
		 } else {
			//If no shake occurring, lock magnitude value to 0 and do nothing else
			currentMagnitude = 0;
		}
	}
	
	/**
	 * Increase the magnitude of the shake effect on the camera until a maximum is reached
	 */
	public static void IncreaseMagnitude(float amount){
		// Magnitude accumulates, then is clamped. With a maximum of 1, IncreaseMagnitude(2) and
		// IncreaseMagnitude(100) both give 1, which decays to 0 in about one second at a
		// decreaseRate of 1.
		cameraShake.currentMagnitude += amount;
		cameraShake.currentMagnitude = Mathf.Min(cameraShake.currentMagnitude, cameraShake.maximumMagnitude);
	}
}
