using UnityEngine;

/// <summary>
/// Grid element that can be put back on its case.
/// </summary>
public class Snappable : GridElement {

	/// <summary>
	/// Moves the object to the world position of the case it is nearest to, on every axis.
	/// </summary>
	public void SnapToGrid()
	{
		transform.position = GetRealWorldPositionFromGridCase(CurrentGridCase);
	}
}
