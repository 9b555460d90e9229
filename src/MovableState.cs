/// <summary>
/// Water, bush and camouflage state of a movable; NORMAL is the default.
/// </summary>
public enum MovableState
{
	NORMAL,
	SUBMERGED,
	HIDDEN
}
