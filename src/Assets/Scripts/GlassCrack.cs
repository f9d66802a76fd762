using UnityEngine;

[System.Serializable]
public class GlassCrack : MonoBehaviour {
	
	public virtual void Destroy(){
		Object.Destroy(gameObject);
	}
}
