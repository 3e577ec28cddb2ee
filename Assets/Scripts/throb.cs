// Pulses the GameObject that this script is attached to
// by scaling it back and forth.
using UnityEngine;

// Scales the gameObject back and forth
[System.Serializable]
public class throb : MonoBehaviour {

	// The speed of the throbbing.
    public float throbSpeed = 2;
    // The amount that the GameObject is sized.
    public float throbAmount = 0.50f;

	// Internal values.
	float timer = 0;
	float throbAdj = 0;

	// Called when the script is initialized
	public void Start () {
		// Maps one period of throbSpeed seconds onto 2π. With throbSpeed 2, this is about 3.14, so
		// timer 0.5 gives sin(π/2) = 1.
		throbAdj = (2 * Mathf.PI)/throbSpeed; // Pre compute this value for calculation efficiency
	}

	// Called once per frame
	public void Update ()
	{
		//  Cycle timer
       if (timer > throbSpeed) {
        	// Subtracting instead of resetting to zero keeps the phase smooth when a frame
        	// overshoots.
        	timer -= throbSpeed;
        }

		// Scale swings between 1 - throbAmount and 1 + throbAmount. With 0.5, that is 0.5 to 1.5.
		float throbMult =(1 + (Mathf.Sin(timer * throbAdj) * throbAmount));

		// Literally multiplying the size of the transform... so (5 * 1.2) = 6 things get weird.
        transform.localScale = new Vector3(throbMult, throbMult, throbMult);


		// Move things along
		timer += Time.deltaTime;
	}
	
	public void Main() {}
}
