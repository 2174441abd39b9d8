/*
 * Draws number as up to three digit renderers plus a percent sign, giving each digit its material
 * from numberMaterials. All four renderers start hidden in Awake. Enable(true) turns on the
 * drawing in each frame, and Enable(false) hides them again. Leading zeros are hidden: 5 shows
 * only the ones digit, 105 shows 1, 0, 5.
 */
using UnityEngine;

public class Numbers : MonoBehaviour {

	public Material[] numberMaterials;
	
	public Renderer hundreds;
	public Renderer tens;
	public Renderer ones;
	public Renderer percent;
	
	public int number;

	private bool isEnabled = false;
	
	void Awake()
	{
		hundreds.enabled = false;
		tens.enabled = false;
		ones.enabled = false;
		percent.enabled = false;	
	}

	public void Enable(bool enable)
	{
		// A repeated call with the same value changes nothing.
		if(isEnabled == enable)
			return;

		isEnabled = enable;
		if(!isEnabled)
		{
			hundreds.enabled = false;
			tens.enabled = false;
			ones.enabled = false;
			percent.enabled = false;
		}
	}

	void Update () {
	
		if(!isEnabled) return;
		
		// The digits are peeled off a copy of number, so the value is kept: 275 shows 2, 7, 5 and
		// leaves number at 275.
		int n = number;
		int h = Mathf.FloorToInt(n/100f);
		n -= (h*100);
		if(h == 0)
		{
			hundreds.enabled = false;
		}
		else
		{
			hundreds.enabled = true;
			// numberMaterials is indexed by the digit's value, so entries 0 to 9 are used.
			hundreds.material = numberMaterials[h];
		}
		
		int t = Mathf.FloorToInt(n/10f);
		n -= (t*10);
		
		if(t == 0)
		{
			// A zero tens digit is drawn only after a hundreds digit, as in 105.
			if(h==0)
				tens.enabled = false;
			else
			{
				tens.enabled = true;
				tens.material = numberMaterials[t];
			}
		}
		else
		{
			tens.enabled = true;
			tens.material = numberMaterials[t];
		}
		
		int o = n;
		ones.enabled = true;
		ones.material = numberMaterials[o];
		
		percent.enabled = true;
	}
}
