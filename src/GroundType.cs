/// <summary>
/// Cell letters of a GroundLayout: G ground, H tall block, W water, X hole, CB and CE cascade begin
/// and end.
/// </summary>
public enum GroundType
{
	G,
	H,
	W,
	X,
	CB,
	CE
}
