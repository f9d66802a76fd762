using UnityEngine;

public class TorchManager : MonoBehaviour {
	
	public GameObject[] torches;
	
	private GameObject[] torchPositions;
	
	/**
	 * Initialization. Function called before Start().
	 * Gets references to all required scripts at start.
	 */
	public virtual void Awake () {
		torchPositions = GameObject.FindGameObjectsWithTag("TorchPosition");
	}
	
	/**
	 * Start is called only once at the beginning of the execution of this script.
	 */
	public virtual void Start(){	
		// Loops once per position but picks a random position each time. Some positions can get
		// several torches and others none.
		foreach(GameObject o in torchPositions){
			// torches must not be empty.
			int randomTorch = Random.Range(0, torches.Length);
			int randomTorchPosition = Random.Range(0, torchPositions.Length);
			
			//Add a little more randomness with increased positional offset
			Vector3 positionOffset = Random.insideUnitSphere*10;
			
			GameObject.Instantiate(torches[randomTorch], torchPositions[randomTorchPosition].transform.position + positionOffset, Quaternion.identity);
		}
	}
}
