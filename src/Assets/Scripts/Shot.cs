using UnityEngine;
using System.Collections;

public class Shot : MonoBehaviour {
	
	public GameObject ball;
	public float speed;
	public Vector2 swerveRange;
	private Vector2 randomForce;
	public FollowTarget ballShadow;
	public Transform instantiateTransform;
	
	public Animation animationTarget;
	
	/// <summary>
	/// Waits for the length of the "angry" clip, then plays the kick. animationTarget must have an
	/// "angry" state.
	/// </summary>
	public virtual IEnumerator UpdateAnimation(){
		yield return new WaitForSeconds(animationTarget["angry"].length);
		animationTarget.Play("animKick");
	}
	
	public virtual void ShootOnce(){
		randomForce.x = Random.Range(-swerveRange.x, swerveRange.x);
		// The lower bound is fixed at 3, so the upward speed stays at 3 or more while
		// swerveRange.y is at least 3.
		randomForce.y = Random.Range(3f, swerveRange.y);
		
		//Create the kicked ball and apply initial forward force to it
		GameObject kickedBall = (GameObject)GameObject.Instantiate(ball, instantiateTransform.position, Quaternion.identity);
		// The ball travels along negative z at the set speed. It is destroyed 3 seconds after
		// spawning.
		kickedBall.rigidbody.velocity = new Vector3(randomForce.x, randomForce.y, -speed);
		
		//Apply shadow and pass in target
		ballShadow.target = kickedBall.transform;
		
		//Destroy the kicked ball after 3 seconds
		Object.Destroy(kickedBall, 3);
	}
	
	public virtual void ShowBall(){
		// Shows or hides only the placeholder renderer at the spawn point. Kicked balls are
		// separate objects.
		instantiateTransform.renderer.enabled = true;
	}
	
	public virtual void HideBall(){
		instantiateTransform.renderer.enabled = false;
	}
}
