/*
 * Flies an enemy forward at travelSpeed while turning at turnSpeed toward targetVector. With a
 * probability set by the saved difficulty, it hunts the player while the player's z is still less
 * than its own. Every 1–3 seconds it fires by pushing "Feshot" onto Mission's trigger queue, and
 * it reports collisions as "C" events, so Mission spawns shots and resolves hits. Every half
 * second it resets its target and sidesteps obstacles by sphere casting.
 */
using UnityEngine;

public class enemyFlight : MonoBehaviour {

	public bool phunter;
	public float travelSpeed=5f;
	public float turnSpeed=1;
	private float nextfire = 2;
	private float nextcalc = 1;
	private float destroypoint;

	private Vector3  startVector;
	private Vector3  targetVector;
	
	private Transform  player;

	void  Awake () { 
		nextfire = Random .Range(1f,3f);
		nextcalc = Random .Range(0.3f,0.6f);

	}
	
	// Use this for initialization
	void  Start () {
		float dLevel = 0.3f;
		if (PlayerPrefs.HasKey("difficulty")){dLevel=PlayerPrefs.GetFloat("difficulty");}

		// This is 80 units behind the spawn point.
		destroypoint = transform.position.z-80;
		startVector=transform.forward;
		if (Random.value<dLevel){phunter=true;}

		player=Mission.player;
	}
	
	// Update is called once per frame
	void  Update () {

		nextfire -= Time .deltaTime;
		if(nextfire < 0)
		{
			nextfire = Random .Range(1f,3f);
			// Mission strips the "F" and spawns the resource "eshot".
			Mission .triggerTyp [Mission .triggerCount] = "Feshot";
			Mission .triggerSrc [Mission .triggerCount++] = gameObject;
		}

		nextcalc-=Time.deltaTime;

		float singleStep=turnSpeed*Time.deltaTime;
		Vector3 newDir=Vector3.RotateTowards(transform.forward,targetVector,singleStep,0);
		transform.rotation=Quaternion.LookRotation(newDir);

		if(phunter)
		{
			if(player.position.z < transform.position.z)
			{			
				targetVector = player.position - transform.position;
			}else{
				// Hunting stops for good once the player has passed.
				phunter=false;
			}
		}

		if(nextcalc<0)
		{
			if(!phunter)
			{			
				targetVector = startVector;
			}
			RaycastHit hit;
			if(Physics.SphereCast (transform.position, 0.8f, transform.forward, out hit, 20)) 
			{
				// With the player straight ahead, the fire timer is shortened slightly.
				if(hit.collider.gameObject.name == "Player"){
					nextfire -= Time.deltaTime;
				}
				else
				{

					// It tries a random yaw of up to 15°, then a random pitch, and takes the first
					// clear path; if both are blocked it keeps its course.
					Quaternion rh=Quaternion.AngleAxis(Random.Range(-15,15),Vector3.up)*transform.rotation;
					Quaternion rv=Quaternion.AngleAxis(Random.Range(-15,15),Vector3.right)*transform.rotation;
					if(!Physics.SphereCast (transform.position, 0.8f, rh*Vector3.forward, out hit, 20))
					{
						transform.rotation=rh;
					}
					else if(!Physics.SphereCast (transform.position, 0.8f, rv*Vector3.forward, out hit, 20))
					{
						transform.rotation=rv;
					}
				}
			}


			nextcalc=0.5f;
		}


		transform.position+=Time.deltaTime*travelSpeed*transform.forward;
		if(transform.position.z < destroypoint)
		{
			Destroy (this);
		}
	}
	void OnCollisionEnter (Collision coll) {
		Collider col = coll.collider;

		// This object is the source; Mission uses the target's numeric name to look up its spawn
		// action.
		Mission.triggerTyp[Mission.triggerCount]="C";
		Mission.triggerSrc[Mission.triggerCount]=gameObject;
		Mission.triggerTgt[Mission.triggerCount++]=col.gameObject;
	}
}
