/*
 * On start, activates every object in EnableAI and every non-null object in DisableAI is
 * deactivated; the component then removes itself, so the switch runs once per load.
 */
using UnityEngine;

[System.Serializable]
public class AI_Active_ManagerScript : MonoBehaviour {
	public GameObject[] EnableAI;
	public GameObject[] DisableAI;
	
	void Start () {
		EnableAllAI();
		DisableAllAI();
		Destroy(this);
	}
	
	void EnableAllAI()
	{
		 for(int i = 0; i < EnableAI.Length; i++)
		{
			GameObject go = EnableAI[i];
			go.SetActiveRecursively(true);
		}
	}
	
	void DisableAllAI()
	{
		 for(int i = 0; i < DisableAI.Length; i++)
		{
		   if(DisableAI[i]!=null)
			{
				GameObject go = DisableAI[i];
				go.SetActiveRecursively(false);
			}
		}
	}
	
}
