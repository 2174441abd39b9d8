/// <summary>
/// A thug car that starts chasing when something enters its vision sphere and stops when it leaves
/// the chase sphere.
/// </summary>
public class AIChaseScript : AIFollowThug
{
	public void ThugOnTriggerEnter()
	{
		_isActive = true;
	}

	public void ThugOnTriggerExit()
	{
		_isActive = false;
	}
}
