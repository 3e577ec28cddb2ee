using UnityEngine;

[System.Serializable]
public class rotate : MonoBehaviour {
public float rotateSpeed = 2.0f;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// Spins about the local z axis at rotateSpeed degrees per second, whatever the frame rate.
		transform.Rotate (0, 0,rotateSpeed* Time.deltaTime);
	}
	public void Main(){
	
}
}
