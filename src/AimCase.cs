using UnityEngine;

/// <summary>
/// One target cell of an aiming ability, placed around the player. It shows itself only over a
/// case the player could land on, so a touch can only pick those.
/// </summary>
public class AimCase : GridElement {

	/// <summary>
	/// Shown when the player may enter the case type under the cell and its height differs from
	/// playerHeight by at most maxHeightDifference; hidden otherwise.
	/// </summary>
	public void CheckIfCaseCompatible(float playerHeight, float maxHeightDifference)
	{
		Vector3 gridCase = CurrentGridCase;

		bool compatible = PlayerControl.Instance.IsCaseCompatible(MapManager.Instance.GetCaseType(gridCase))
			&& Mathf.Abs(MapManager.Instance.GetCaseHeight(gridCase) - playerHeight) <= maxHeightDifference;

		gameObject.SetActive(compatible);
	}
}
