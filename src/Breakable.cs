using UnityEngine;

/// <summary>
/// Wall on the grid; its case reads BREAKABLE until the player breaks it by moving into it.
/// </summary>
public class Breakable : Interactable {

	/// <summary>
	/// Frees the case so it can be walked, takes the wall out of the map's active movables so
	/// nothing meets it again, hides it and fires BREAK.
	/// </summary>
	public void Break()
	{
		MapManager.Instance.FreeCase(CurrentGridCase);
		MapManager.Instance.CurrentActiveMovingObjects.Remove(this);

		// Hidden, not destroyed: the section keeps it in its BreakableCases list.
		gameObject.SetActive(false);

		EventManager.Instance.FireEvent(EventType.BREAK);
	}
}
