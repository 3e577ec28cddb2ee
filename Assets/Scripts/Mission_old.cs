using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mission_old : MonoBehaviour {
	public GUIText debugText;
	public GameObject player,fTarget,trgFull;
	private Hashtable missions = new Hashtable();
	private int mReqScore;
	private string  mNextSucc="",mNextFail="";
	private UnityScript.Lang.Array mObjects=new UnityScript.Lang.Array();
	private UnityScript.Lang.Array mActions=new UnityScript.Lang.Array();
	private int cway;

	[System.NonSerialized]
	public static string trigger="";
	private string myMission="T1";
	
	private UnityScript.Lang.Array mission;
	private int sPos;
	private int mpoints;

	// Use this for initialization
	public void Start (){
		// Picks the row stored under the current mission key, so the table must already be filled
		// before this runs.
		mission=(missions[myMission] as UnityScript.Lang.Array);
	}
	
	// Update is called once per frame
	public void Update() {
		float ppz=player.transform.position.z;
		if (trigger!=""){
			// The trigger text is an object index; createMObj names each spawned object after its
			// index, so the parsed name lines up with mActions.
			string mAction =(mActions[int.Parse(trigger)] as string);
			if(mAction=="WAY"){
				mpoints++;
				// Clearing the action means a checkpoint that is triggered again is counted only
				// once.
				mActions[int.Parse(trigger)]="";
				debugText.text =mpoints+" : "+trigger;
				trigger="";
			}
			// An END object finishes the mission whatever the score; the score decides only which
			// mission comes next.
			if(mAction=="END")endMission();
		}



	}
	
	public void doCommand (){
		sPos++;
		string command=(mission[sPos++] as string);
		if(command=="ADD"){createMObj((mission[sPos]),((Vector3)mission[sPos+1]),((Quaternion)mission[sPos+2]),(mission[sPos+3] as string));sPos+=4;}
	}

	public void startMission (){
		mObjects=new UnityScript.Lang.Array();
		mActions=new UnityScript.Lang.Array();
		myMission="T1";
		if(PlayerPrefs.HasKey("Mission"))myMission=PlayerPrefs.GetString("Mission");
		// Row layout from Main: groups of six, time, "ADD", prefab, position, rotation, action tag,
		// then the END entry: time, "END", required score, mission on success, mission on failure.
		UnityScript.Lang.Array aMS=(missions[myMission] as UnityScript.Lang.Array);
		// This is an unboxing cast, so the required score must be a boxed int.
		mReqScore=(int)(aMS[aMS.length-3]);
		mNextSucc=(aMS[aMS.length-2] as string);
		mNextFail=(aMS[aMS.length-1] as string);
		// Each group of six spawns one object. For example, indices 0..5 form the first object
		// and 6..11 the second.
		for(int i =0;i<aMS.length-5;i+=6)createMObj((aMS[i+2]),((Vector3)aMS[i+3]),((Quaternion)aMS[i+4]),(aMS[i+5] as string));
	}


	public void createMObj(object cObj,Vector3 cPos,Quaternion cDir,string wayA){
		GameObject newObj=Instantiate(cObj as Object,cPos,cDir)as GameObject;
		newObj.name=""+mObjects.length;
		// The action is stored before the object, because both use the current length as the new
		// index.
		mActions[mObjects.length]=wayA;
		mObjects[mObjects.length]=newObj;
	}	
	
	public void endMission(){
		foreach (object thisObj in mObjects)Destroy(thisObj as Object);
		// Meeting the required score exactly counts as success.
		if(mpoints>=mReqScore){
			PlayerPrefs.SetString("Mission",mNextSucc);
			PlayerPrefs.Save();
		}else{
			PlayerPrefs.SetString("Mission",mNextFail);
			PlayerPrefs.Save();		
		}
		// Reloads scene 0 so the stored mission is read again from PlayerPrefs.
		Application.LoadLevel(0);
	}



public void Main() {
	missions["T1"]=new UnityScript.Lang.Array(new object[]{10,"ADD",fTarget,new Vector3(0,0,60),Quaternion.Euler(0,0,0),"WAY",
		30,"ADD",fTarget,new Vector3(1,-2,80),Quaternion.Euler(0,0,0),"WAY",
		50,"ADD",fTarget,new Vector3(2,1,100),Quaternion.Euler(0,0,0),"WAY",
		65,"ADD",fTarget,new Vector3(-2,2,115),Quaternion.Euler(0,0,0),"WAY",
		80,"ADD",fTarget,new Vector3(-2,-2,130),Quaternion.Euler(0,0,0),"WAY",
		95,"ADD",fTarget,new Vector3(2,0,145),Quaternion.Euler(0,0,0),"WAY",
		110,"ADD",fTarget,new Vector3(3,-2,160),Quaternion.Euler(0,0,0),"WAY",
		125,"ADD",fTarget,new Vector3(-3,1.5f,175),Quaternion.Euler(0,0,0),"WAY",
		140,"ADD",fTarget,new Vector3(2,-2,190),Quaternion.Euler(0,0,0),"WAY",
		150,"ADD",fTarget,new Vector3(0,0,200),Quaternion.Euler(0,0,0),"WAY",170,"END",10,"T2","T1"});
		

}
}
