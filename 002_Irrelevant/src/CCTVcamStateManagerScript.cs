/*
 * Copies each camera's camUniqueID into camStatus.camList at start. After five seconds it copies
 * the list back onto the cameras and calls SetCanON for each one with an ID above zero.
 * UpdateValues pushes the current IDs into the list and refreshes each camera's display.
 */
using UnityEngine;
using System.Collections;

public class CCTVcamStateManagerScript : MonoBehaviour {
	public CCTVcamScript[] CamList;
	public CCTV_StatusMap camStatus;
	// Use this for initialization
	void Start () {
		camStatus.camList = new int[CamList.Length];
		for (int i=0; i<CamList.Length; i++) {
			Debug.Log("CCTV Cam: "+i+" --> "+CamList[i].camUniqueID);
			camStatus.camList[i] = CamList[i].camUniqueID;
		}

		StartCoroutine(SyncCCTV());
	}
	
	IEnumerator SyncCCTV () {
		yield return new WaitForSeconds (5);
		// The lengths must match so that index i stays in range for both arrays.
		if (camStatus.camList.Length == CamList.Length && CamList != null) {
			for (int i=0; i<CamList.Length; i++) {
				CamList[i].camUniqueID = camStatus.camList[i];
				if(CamList[i].camUniqueID > 0){
					CamList[i].SetCanON();
				}
			}
		}
	}
	
	public void UpdateValues () {
		for (int i=0; i<CamList.Length; i++) {
			camStatus.camList[i] = CamList[i].camUniqueID;
			CamList[i].DisplayData();
			Debug.Log("New Cam: "+i+" --> "+camStatus.camList[i]);
		}
	}
}
