/// <summary>
/// Slots of the four wheels in per-wheel arrays: front left, front right, rear left, rear right.
/// </summary>
public enum WheelIndices
{
	FL,
	FR,
	RL,
	RR
}
