/// <summary>
/// Pickable at the end of a mission: picking it up completes the mission.
/// </summary>
public class PartEndPickable : Pickable {
	
	public override void ApplyPickableEffect()
	{
		base.ApplyPickableEffect();
		GameManager.Instance.MissionSuccess();

	}

}
