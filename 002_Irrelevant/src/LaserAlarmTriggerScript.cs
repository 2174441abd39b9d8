/*
 * Raises every alarm the first time an object tagged like the player enters this laser trigger.
 */
using UnityEngine;

public class LaserAlarmTriggerScript : MonoBehaviour {

	private bool playerIsCaught = false;

	private GameObject m_player;

	// Use this for initialization
	void Start () {
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		// Takes the first Player-tagged object; with none in the scene, this index throws.
		m_player = players[0];
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag== m_player.gameObject.tag){
		
			GameObject[] alarms = GameObject.FindGameObjectsWithTag("AlarmSystem");
			if(!playerIsCaught){
				if(alarms.Length >0){
					for (int i = 0; i < alarms.Length; i++)
					{
						if(alarms[i]!=null){
							// The latch is set only when a non-null alarm is found, so entries
							// made before any alarm exists keep retrying.
							playerIsCaught = true;
							alarms[i].SendMessage("RaiseAlarm",this.gameObject.transform.position, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
	}
	
}
