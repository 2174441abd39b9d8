/*
 * Each physics step shows jabbar's health on the meter as a percentage of the max; for example, 40
 * of 80 gives 50.
 */
using UnityEngine;

public class BossDammageBarControllerScript : MonoBehaviour {
	public AIController jabbar;
	public DamageMeter meter;
	
	private float percentageHealth;
	private float maxHealth = 100;
	private float currenthealth = 100;
	
	// Use this for initialization
	void Start () {
		
		// maxHealth is read only here, so later changes to the controller's maximum are not
		// reflected.
		maxHealth = jabbar.maxHealth;
		currenthealth = jabbar.currentHealth;
		
		CalculatePeecentage();
		
		meter.ApplyDamage(percentageHealth);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		currenthealth = jabbar.currentHealth;
		CalculatePeecentage();
		
		meter.ApplyDamage(percentageHealth);
	}
	
	void CalculatePeecentage()
	{
		percentageHealth = (currenthealth/maxHealth) * 100;
	}
}
