using UnityEngine;

/// <summary>
/// Ability the player triggers from the HUD button.
/// </summary>
public abstract class SpecialAbility : MonoBehaviour {

	public abstract AbilityType AbilityType { get; }

	/// <summary>
	/// True while the ability waits for the player to pick a target.
	/// </summary>
	public virtual bool Targeting
	{
		get
		{
			return false;
		}
	}

	public abstract void TriggerAbility();

	/// <summary>
	/// Abandons the ability in progress; by default there is nothing to undo.
	/// </summary>
	public virtual void CancelAbility()
	{
	}
}
