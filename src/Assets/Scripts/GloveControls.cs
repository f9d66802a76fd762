using UnityEngine;

/// <summary>
/// Moves the glove pair with a single-finger drag. Each glove is turned toward glovesTarget,
/// keeping only its z angle.
/// </summary>
public class GloveControls : MonoBehaviour {
	
	public float yLimit;
	public Transform gloveLeft;
	public Transform gloveRight;
	public Transform glovesTarget;
	
	private Transform t;
	
	/**
	 * Awake is called when the script instance is being loaded. It is always called before the Start function and after the prefab is instantiated.
	 */
	public virtual void Awake(){
		t = transform;
	}
	
	/*
	 * Start is called only once at the beginning of the execution of this script
	 */
	public virtual void Start(){
		Vector3 leftPosition = gloveLeft.localPosition;
		Vector3 rightPosition;
		if(OptionsManager.isGloveCentered){
			// Both gloves get the same fixed local height, chosen by the options flag. Their x and
			// z are kept.
			leftPosition.y = -0.2821016f;
			gloveLeft.localPosition = leftPosition;
			rightPosition = gloveRight.localPosition;
			rightPosition.y = -0.2821016f;
			gloveRight.localPosition = rightPosition;
		}
		else {
			leftPosition.y = 0.6935802f;
			gloveLeft.localPosition = leftPosition;
			rightPosition = gloveRight.localPosition;
			rightPosition.y = 0.6935802f;
			gloveRight.localPosition = rightPosition;
		}
	}
	
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
		// Only the first touch is read.
		if(Input.touchCount > 0){
			//If status is TouchPhase.Moved (meaning the touch is being dragged)
			if(Input.GetTouch(0).phase == TouchPhase.Moved){	
					// The position comes from Input.mousePosition, which Unity also fills from
					// touches. The depth of 5 is measured from the camera.
					t.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5));
					Vector3 position = t.position;
					// World z is forced to 5, because the depth passed above is along the camera's
					// view and not along world z.
					position.z = 5;
					t.position = position;
					
					//Prevent holding the gloves from going lower than the bar
					if(t.position.y < yLimit){
						position = t.position;
						position.y = yLimit;
						t.position = position;
					}
					
					//Lookat via script instead of physics to prevent holding the gloves at a weird position
					gloveLeft.LookAt(glovesTarget, Vector3.forward);
					gloveRight.LookAt(glovesTarget, Vector3.forward);
					
					//Lock rotations ito only y-axis via script instead of physics
					Vector3 angles = gloveLeft.rotation.eulerAngles;
					// x is zeroed, and the angles are read back before y is zeroed. This second
					// pass sees the angles as Unity re-derives them, so only z survives.
					angles.x = 0;
					gloveLeft.rotation = Quaternion.Euler(angles);
					angles = gloveLeft.rotation.eulerAngles;
					angles.y = 0;
					gloveLeft.rotation = Quaternion.Euler(angles);
					
					angles = gloveRight.rotation.eulerAngles;
					angles.x = 0;
					gloveRight.rotation = Quaternion.Euler(angles);
					angles = gloveRight.rotation.eulerAngles;
					angles.y = 0;
					gloveRight.rotation = Quaternion.Euler(angles);
			}
		}
	} 
}
