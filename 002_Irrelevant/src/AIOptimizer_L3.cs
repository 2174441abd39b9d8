/*
 * Registers its object with a Level3OptScript when enabled and unregisters it when disabled,
 * except once after GoingToDisable, so deactivation by the group keeps the registration.
 */
using UnityEngine;

public class AIOptimizer_L3 : MonoBehaviour
{
	public Level3OptScript optimizerScript;
	bool goingToDisable = false;
	
	void OnEnable ()
	{
		if (optimizerScript != null)
		{
			optimizerScript.AIEnabledInTrigger (this);
		}
	}
	void OnDisable()
	{
		if (goingToDisable == true)
		{
			goingToDisable = false;
			return;
		}
			
		if (optimizerScript != null)
		{
			optimizerScript.AIDisabledInTrigger (this);
		}
	}	
	
	public void GoingToDisable()
	{
		goingToDisable = true;
	}
}
