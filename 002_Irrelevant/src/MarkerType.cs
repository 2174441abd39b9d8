/// <summary>
/// Which marker prefab PickUpMarker places over a tracked object.
/// </summary>
public enum MarkerType
{
	PICK_UP,
	THUG_CAR,
	OFFICE_PATROL
}
