/// <summary>
/// The truck of the final chase: setting startTruck sets it driving to m_target.
/// </summary>
public class AI_Truck : Vehicle
{
	public bool startTruck
	{
		get { return start; }
		set { start = value; }
	}
}
