/// <summary>
/// How LookAt turns toward its target: ToCamera turns once and removes itself.
/// </summary>
public enum LookAtType
{
	Once,
	Repeat,
	ToCamera
}
