/*
 * Moves a shot forward each frame until its 100-unit range is used up, then logs a "D" entry in
 * Mission's arrays on every later frame; collisions log "C" entries.
 */
using UnityEngine;

public class shotFlight : MonoBehaviour {
	public float travelSpeed = 20;
	private float maxtraveldist = 100;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	    if (maxtraveldist < 0)
	    {
            Mission.triggerTyp[Mission.triggerCount] = "D";
            Mission.triggerSrc[Mission.triggerCount++] = gameObject;
	    }
        else
        {
            transform.position += Time.deltaTime * travelSpeed * transform.forward;
            // The range falls by the distance moved, so at speed 20 the shot expires after about
            // five seconds.
            maxtraveldist -= Time.deltaTime * travelSpeed;
        }
	}
    void OnCollisionEnter(Collision coll)
    {
        Collider other = coll.collider;
        Mission.triggerTyp[Mission.triggerCount] = "C";
        Mission.triggerSrc[Mission.triggerCount] = gameObject;
        Mission.triggerTgt[Mission.triggerCount++] = other.gameObject;
    }
}
