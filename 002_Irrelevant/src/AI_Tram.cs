/// <summary>
/// A tram sent by TramTrigger along its track to m_target.
/// </summary>
public class AI_Tram : Vehicle
{
}
