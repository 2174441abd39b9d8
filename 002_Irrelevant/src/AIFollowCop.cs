/// <summary>
/// A police car's pursuit driver; target[0] is a point on the player's car.
/// </summary>
public class AIFollowCop : AIFollowThug
{
}
