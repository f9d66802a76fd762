using UnityEngine;

public class FollowTarget : MonoBehaviour {
	
	/// <summary>
	/// Shot points this at each new ball. Once that ball is destroyed, the Unity null check fails
	/// and the follower is parked at (0, -10, 0).
	/// </summary>
	public Transform target;
	public Vector3 offset;
	
	private Transform t;
	
	/**
	 * Awake is called when the script instance is being loaded. It is always called before the Start function and after the prefab is instantiated.
	 */
	public virtual void Awake(){
		t = transform;
	}
	 
	/**
	 * Update is called once per frame as long as this script is enabled.
	 */
	public virtual void Update(){
		//Check if target object is in the scene
		if(target)
		 	t.position = target.position + offset;
		else t.position = new Vector3(0, -10, 0);
	}
}
