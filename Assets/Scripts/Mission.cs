/*
 * Runs one mission level. Each frame it regenerates hull, steps through the scripted entries in
 * starData.mDetails as the player passes their z values, and drains the static trigger queue that
 * enemyFlight fills with collision ("C"), fire ("F…") and destroy ("D") events. Spawned objects
 * are named with a running counter that indexes mActions, so a collision looks up the action
 * string recorded at spawn time to pick scoring and damage. It also drives the HUD from player
 * orientation and casts, and when hull drops below zero it sets end-of-mission entries. Voice
 * lines are queued through Voice.speak.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour {

	/// <summary>
	/// Three parallel arrays sharing one index hold up to ten pending events; writers store at
	/// triggerCount and then increment it, and Update pops them from the top.
	/// </summary>
	public static string[] triggerTyp = new string[10];
	public static GameObject[] triggerSrc = new GameObject[10];
	public static GameObject[] triggerTgt = new GameObject[10];
	public static int triggerCount = 0;

	/// <summary>
	/// Assigned in Awake so that enemyFlight.Start can read the player's Transform.
	/// </summary>
	public static Transform player;

	public GUIText debugText;
	public GUIText statusText;
	public Transform playerTrans;

	public GUITexture hudY;
	public GUITexture hudX;
	public GUIText hudHull;
	public GUITexture hudTarget;
	public GUITexture hudWaypoint;
	
	/// <summary>
	/// The index equals the counter-based name given at spawn; an entry is a three-letter code with
	/// an optional number (for example "WAY25"), or empty once consumed.
	/// </summary>
	private List<string> mActions = new List<string>();
	private int sPos = 0;
	private int mpoints = 0;
	private int spoints = 0;
	/// <summary>
	/// Kept at or below 100; it rises by a quarter point per second, so 4 seconds add 1.
	/// </summary>
	private float hull = 100.0f;
	private bool hiScore = false;
	private bool destroyed = false;
	private int obCount = 0;
	private static Dictionary<string,int> ai = null;

	void  Awake () {
        if(PlayerPrefs.HasKey("volume")){
            AudioListener.volume = PlayerPrefs.GetFloat("volume");
        }
        player=playerTrans; //Transform of player		
	}
	
	void  Start () {
		Voice.speak="GoodLuck";
	}
	

	void  Update () {

		hull += Time.deltaTime/4.0f;
		if(hull>100.0f){hull=100.0f;}

		// At most one entry runs per frame, even if the player has passed several trigger points.
		if(player.position.z>starData.mDetails[starData.mission,sPos].t)
		{
			doCommand();
			sPos++;
		}

		// Events are handled last-in, first-out, and the queue is empty when the loop ends.
		while(triggerCount>0)
		{
			string  s="";
			int i=0;
			triggerCount--;

			if( triggerTyp[triggerCount]=="C")
			{

				if( triggerTgt[triggerCount]!=null)
				{
					int j;
					// Only spawned objects have numeric names, so anything else leaves s empty and
					// no branch below matches.
					if(int.TryParse(triggerTgt[triggerCount].name,out j)){
						// For "WAY25", s becomes "WAY" and i becomes 25; a bare code leaves i at
						// 0.
						if(mActions[j]!=string.Empty){s=mActions[j].Substring(0,3);}
						if(mActions[j].Length>3){int.TryParse(mActions[j].Substring(3),out i);}
					 }
					// The action is cleared after scoring, so a waypoint pays once.
					if(s=="WAY")
					{
						mpoints += i;
						triggerTgt[triggerCount].audio.Play();
						mActions[j]=string.Empty;
					}

					// If the player hit it, the ship and camera are spun and 35 hull is lost; if
					// anything else hit it, the source is destroyed instead.
					if(s=="SOL")
					{
						createMObj("Explosions/ExplosionA",triggerSrc[triggerCount].transform.position,triggerSrc[triggerCount].transform.rotation);

						if( triggerSrc[triggerCount]==player.gameObject)
						{
							mpoints += i;
							triggerSrc[triggerCount].transform.rotation=Quaternion.Euler(Random.Range(-60,60),Random.Range(-60,60),Random.Range(-60,60));
							Camera.mainCamera.transform.rotation=Quaternion.Euler(0,0,Random.Range(-100,100));
							hull -= 35.0f;
							if(hull<35.0f && hull>0){Voice.speak="SevereDamage";}
							mActions[j]=string.Empty;
						}else{
							mpoints += i;
							Destroy(triggerSrc[triggerCount]);
						}

					}
					// Works like SOL, but it turns the player back toward the z axis and leaves
					// the action in place, so it can hit again.
					if(s=="TUN")
					{
						createMObj("Explosions/ExplosionA",triggerSrc[triggerCount].transform.position,triggerSrc[triggerCount].transform.rotation);
						if( triggerSrc[triggerCount]==player.gameObject)
						{
							mpoints += i;
							triggerSrc[triggerCount].transform.LookAt(new Vector3(0,0,triggerSrc[triggerCount].transform.position.z+2));
							Camera.mainCamera.transform.rotation=Quaternion.Euler(0,0,Random.Range(-100,100));
							hull -= 35.0f;
							if(hull<35.0f && hull>0){Voice.speak="SevereDamage";}
						}else{
							mpoints += i;
							Destroy(triggerSrc[triggerCount]);
						}
					}
					// The target is destroyed in both cases and the action is cleared.
					if(s=="COL")
					{
						createMObj("Explosions/ExplosionA",triggerSrc[triggerCount].transform.position,triggerSrc[triggerCount].transform.rotation);

						if( triggerSrc[triggerCount]==player.gameObject)
						{
							mpoints += i;
							triggerSrc[triggerCount].transform.rotation=Quaternion.Euler(Random.Range(-60,60),Random.Range(-60,60),Random.Range(-60,60));
							Camera.mainCamera.transform.rotation=Quaternion.Euler(0,0,Random.Range(-100,100));
							Destroy(triggerTgt[triggerCount]);
							hull -= 35.0f;
							if(hull<35.0f && hull>0){Voice.speak="SevereDamage";}
						}else{
							mpoints += i;
							Destroy(triggerSrc[triggerCount]);
							Destroy(triggerTgt[triggerCount]);
						}
						mActions[j]=string.Empty;
					}
					// Only the player collects; spoints is the count that the SHW step compares
					// against cData.y.
					if(s=="GET" && triggerSrc[triggerCount]==player.gameObject)
					{
						createMObj("Explosions/Shockwave",triggerSrc[triggerCount].transform.position,triggerSrc[triggerCount].transform.rotation,"",player.gameObject);
						mpoints += i;
						spoints += 1;
						Destroy(triggerTgt[triggerCount]);
					}
				}

			}
			else if( triggerTyp[triggerCount].Substring(0,1)=="F")
			{
				createMObj(triggerTyp[triggerCount].Substring(1),triggerSrc[triggerCount].transform.position,triggerSrc[triggerCount].transform.rotation,"COL");
				s="COL";
			}
			else if( triggerTyp[triggerCount]=="D")
			{
				Destroy(triggerSrc[triggerCount]);
			}
		}
		debugText.text = "SCORE: "+mpoints.ToString();



		// Euler angles run from 0 to 360 and are mapped to −180..180. Yaw 270 gives t = −90, which
		// puts hudY at viewport x 1.0.
		float t=player.transform.rotation.eulerAngles.y;
		if(t>180){t-=360;}
		hudY.transform.position=new Vector3(0.5f+(t/-180),0,0);

        t = player.transform.rotation.eulerAngles.x;
        if (t > 180) { t -= 360; }
        // A pitch of 30 gives y = 0.5 + 30/180 ≈ 0.67.
        hudX.transform.position = new Vector3(1, 0.5f+(t / 180), 0);

		hudHull.text= hull.ToString("0");

		if(shipFlight.incontrol)
		{
			RaycastHit  hit;
			// The thick cast (radius 0.3, range 30) places the target marker. A thin ray then
			// places the waypoint marker, and viewport (2,2) puts a marker off screen.
			if(Physics.SphereCast (player.position, 0.3f, player.forward, out hit, 30))
			{
	            hudTarget.transform.position = Camera.mainCamera.WorldToViewportPoint(hit.collider.transform.position);
	            hudWaypoint.transform.position = new Vector3(2,2,0);
			}
			else
			{
	            hudTarget.transform.position = new Vector3(2,2,0);
	            if (Physics.Raycast (player.position, player.forward, out hit, 30))
	            {
	                hudWaypoint.transform.position = Camera.mainCamera.WorldToViewportPoint(hit.collider.transform.position);
	            }else
	            {
	                hudWaypoint.transform.position = new Vector3(2,2,0);
				}
			}
		}


		//PlayerDestroyed

		if(hull<0 && !destroyed)
		{
			shipFlight.camfollow = false;
			shipFlight.incontrol = false;
			// For mission 49, newEntry's t is set 20 units ahead with cmd HSC, then newEntry moves
			// to sPos+1 at 40 units ahead, and "END" is written to that last entry. Other missions
			// get END 20 units ahead.
			starData.MEntry newEntry=starData.mDetails[starData.mission,sPos];
			if(starData.mission==49)
			{
				newEntry.t = player.position.z + 20;
				newEntry.cmd = "HSC";
				newEntry=starData.mDetails[starData.mission,sPos+1];
				newEntry.t = player.position.z + 40;
			}
			else
			{
				newEntry.t = player.position.z + 20;
				statusText.text= "MISSION FAILED";
			}
			newEntry.cmd = "END";
			destroyed=true;
			createMObj("Explosions/ShockFlame",player.position,player.rotation,"",player.gameObject);
			Voice.speak="Eject";
		}

	}

    void doTrigger(string cmd, GameObject obj)
    {

    }

	/// <summary>
	/// Runs the entry at sPos; cmd selects the case, and unknown commands do nothing.
	/// </summary>
	void doCommand ()
	{
		starData.MEntry cData = starData.mDetails [starData.mission, sPos];

		switch (cData.cmd) {

		case "ADD":
			createMObj (cData.obj, new Vector3 (cData.x, cData.y, cData.z), Quaternion.Euler (0, 180, 0), cData.action);
			break;

		case "ARZ":
			// Spawns 50 units beyond the trigger point and uses cData.z as the roll angle in
			// degrees.
			createMObj (cData.obj, new Vector3 (cData.x, cData.y, cData.t + 50), Quaternion.Euler (0, 0, cData.z), cData.action);
			break;

		case "2RZ":
			// A scale of 2 is added to localScale, so a unit-scale prefab becomes 3.
			createSObj (cData.obj, new Vector3 (cData.x, cData.y, cData.t + 50), Quaternion.Euler (0, 0, cData.z), cData.action, 2);
			break;
	
		case "4RZ":
			createSObj (cData.obj, new Vector3 (cData.x, cData.y, cData.t + 50), Quaternion.Euler (0, 0, cData.z), cData.action, 4);
			break;

		case "AMR":
			// x is the depth spread and y the spacing. With x=20 and y=5, four objects spawn at
			// offsets 20, 15, 10 and 5, and y must be positive for the loop to finish.
			float r = cData.x;
			while (r > 0) {
				createMObj (cData.obj, new Vector3 (UnityEngine.Random.Range (-5f, 5f), UnityEngine.Random.Range (-4f, 4f), cData.t + 50 + r), Quaternion.Euler (0, 180, 0), cData.action);
				r -= cData.y;
			}
			break;

		case "SPK":
			Voice.speak = cData.obj;
			break;

		case "SHW":
			// x is the required score, y the required collections, and z the mission to unlock;
			// saved progress only ever rises.
			if (mpoints >= cData.x && spoints >= cData.y) {
				statusText.text = "MISSION COMPLETE";
				Voice.speak = "MissionComplete";

				if (PlayerPrefs.GetInt ("mission") < (int)cData.z) {
					PlayerPrefs.SetInt ("mission", (int)cData.z);
					starData.levelmission = (int)cData.z;
				}
			} else {
				statusText.text = "MISSION FAILED";
				Voice.speak = "MissionFailed";
			}

			shipFlight.camfollow = false;
			break;
		
		case "END":
			starData.Instance.ShowInterAd();
			starData.resetMissions();
			// Loads the scene at build index 1.
			Application.LoadLevel (1);
			break;
		
		case "HSC":
			doHiScore ();
			break;
		
		}
	}





	
	void doHiScore ()
	{
		starData.PostScore(mpoints,0,false);
	}
	
	//Create dynamic objects
	void  createMObj ( string cObj ,   Vector3  cPos ,   Quaternion cDir, string wayA="" , GameObject parent=null)
	{
		// The name is the counter and mActions gets one entry per spawn, which keeps each name
		// equal to its mActions index.
		GameObject newObj=Instantiate ( Resources.Load(cObj),  cPos, cDir) as GameObject;
		newObj.name=obCount.ToString();
		if(parent != null)
		{
			newObj.transform.parent=parent.transform;
		}
		mActions.Add(wayA);
		obCount++;		
	}

    void createSObj(string cObj, Vector3 cPos, Quaternion cDir, string wayA = "", float scale=1)
    {
        GameObject newObj = Instantiate(Resources.Load(cObj), cPos, cDir) as GameObject;
        newObj.name = obCount.ToString();
        // The scale is added to the prefab's existing scale rather than replacing it.
        newObj.transform.localScale += new Vector3(scale, scale, scale);
        mActions.Add(wayA);
        obCount++;
    }
	
}
