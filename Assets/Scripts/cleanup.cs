using UnityEngine;

public class cleanup : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroys every collider entering the trigger, whatever kind it is.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Destroy(other.gameObject);
	}
}
