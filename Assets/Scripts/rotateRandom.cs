using UnityEngine;

[System.Serializable]
public class rotateRandom : MonoBehaviour {
	float rotateX=2.0f;
	float rotateY=1.0f;
	float rotateZ=3.0f;
	// Use this for initialization
	public void Start () {
		// Each instance picks its own speeds once, 5 to 100 degrees per second per axis, so copies
		// spin out of step.
		rotateX = Random.Range(5.0f,100.0f);
		rotateY = Random.Range(5.0f,100.0f);
		rotateZ = Random.Range(5.0f,100.0f);
	}
	
	// Update is called once per frame
	public void Update () {
		transform.Rotate (rotateX* Time.deltaTime,rotateY* Time.deltaTime,rotateZ* Time.deltaTime);//turn
	}
	public void Main(){
	
}
}
