/// <summary>
/// Water block of the ground: its case is WATER, and MapSection sets it one unit lower in the
/// height map.
/// </summary>
public class WaterCase : SpecialCase {

	public override CaseType CaseType
	{
		get
		{
			return CaseType.WATER;
		}
	}
}
