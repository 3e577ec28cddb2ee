/*
 * Plays the voice clip named in the static speak field, which other scripts set. Update plays it
 * once and clears it, and unknown names are cleared silently. A later write in the same frame
 * replaces an earlier one.
 */
using UnityEngine;
using System.Collections;


public class Voice : MonoBehaviour {
    public static string speak = string.Empty;

    private Hashtable voiceClips = new Hashtable();

    void  Start () {	
		// The source ignores the listener volume, so passing AudioListener.volume as the clip
		// scale applies that volume exactly once.
		audio.ignoreListenerVolume=true;
		voiceClips["YourMission"] = (AudioClip)Resources.Load ("Sounds/vYourMission");
		voiceClips["MissionComplete"] = (AudioClip)Resources.Load ("Sounds/vMissionComplete");
		voiceClips["MissionFailed"] = (AudioClip)Resources.Load ("Sounds/vMissionFailed");
		voiceClips["GoodLuck"] = (AudioClip)Resources.Load ("Sounds/vGoodLuck");
		voiceClips["SevereDamage"] = (AudioClip)Resources.Load ("Sounds/vSevereDamage");
		voiceClips["Eject"] = (AudioClip)Resources.Load ("Sounds/vEject");
		voiceClips["EnemyDetected"] = (AudioClip)Resources.Load ("Sounds/vEnemyDetected");
		voiceClips["CollectTarget"] = (AudioClip)Resources.Load ("Sounds/vCollectTarget");
	}
	void Update () {
		if(speak != string.Empty)
		{
			if(voiceClips.ContainsKey(speak))
			{
				audio.PlayOneShot((AudioClip)voiceClips[speak],AudioListener.volume);
			}
			speak = string.Empty;
		}
	}
}
