/// <summary>
/// One step of a patrol: wait, move one case, or turn to look one way.
/// </summary>
public enum MovementDirection
{
	WAIT,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	LOOK_UP,
	LOOK_DOWN,
	LOOK_LEFT,
	LOOK_RIGHT
}
