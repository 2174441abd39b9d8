/*
 * Level manager for the data-loading scene, where pausing is refused and Pause and Resume do
 * nothing.
 */
using UnityEngine;

public class LoadDataLevel : LevelManager
{
	public LoadDataLevel():base(){}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	// Stuff for pause
	public sealed override bool CanPause()
	{
		// Being sealed, this cannot be overridden again in a subclass to allow pausing.
		return false;
	}
	
	void OnGUI()
	{
				
	}
	
	public override void Pause(){}
	public override void Resume(){}
}
