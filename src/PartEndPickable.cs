/// <summary>
/// Pickable with the base pickup behaviour.
/// </summary>
public class PartEndPickable : Pickable {
	
	public override void ApplyPickableEffect()
	{
		base.ApplyPickableEffect();

	}

}
