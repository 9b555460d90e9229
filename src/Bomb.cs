using UnityEngine;

/// <summary>
/// Bomb from the "Bomb" prefab, dropped at the player by the POW power-up and by a continue.
/// Enemies listen to OnDetonation and die when their case is within the blast radius.
/// </summary>
public class Bomb : GridElement {

	/// <summary>
	/// Raised with the bomb's grid case (x, y, z) and its blast radius in cases. Static, so
	/// listeners outlive a scene; ClearEventListeners drops them all.
	/// </summary>
	public static event System.Action<int, int, int, int> OnDetonation;

	public int BlastRadius;

	public static void ClearEventListeners()
	{
		OnDetonation = null;
	}

	/// <summary>
	/// Explodes once: listeners hear it from the case the bomb stands on, then the bomb is gone.
	/// </summary>
	public void Detonate()
	{
		Vector3 gridCase = CurrentGridCase;

		if (OnDetonation != null)
			OnDetonation((int)gridCase.x, (int)gridCase.y, (int)gridCase.z, BlastRadius);

		Destroy(gameObject);
	}
}
