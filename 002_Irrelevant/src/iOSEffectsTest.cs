/*
 * Cycles through the effects array so that only one is enabled at a time. The index starts at -1
 * so that Start enables the first effect, and each Jump release moves to the next one.
 */
using UnityEngine;

public class iOSEffectsTest : MonoBehaviour
{
	public MonoBehaviour[] effects;
	private InputManager inputManager;
	private int currentEffect = -1;
	
	void Start()
	{
		inputManager = GameManager.inputManager;
		ToggleEffect();
	}
	
	void FixedUpdate()
	{
		if ( inputManager.getButtonUp( GameButton.Jump ) )
		{
			ToggleEffect();
		}
	}
	
	// switch to the next effect
	void ToggleEffect()
	{
		currentEffect++;
		// With 3 effects, the index runs 0, 1, 2 and then wraps to 0.
		if ( currentEffect > effects.Length - 1 )
		{
			currentEffect = 0;
		}
		DisableAllExcept( currentEffect );
	}
	
	void DisableAllExcept( int index )
	{
		for ( int i = 0; i < effects.Length; i++ )
		{
			effects[i].enabled = false;
		}
		effects[index].enabled = true;
	}
}
