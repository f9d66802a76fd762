/*
 * Exposes a public Destroy method that removes this component's whole game object.
 */
using UnityEngine;

public class GlassCrack : MonoBehaviour {
	
	public virtual void Destroy(){
		Object.Destroy(gameObject);
	}
}
