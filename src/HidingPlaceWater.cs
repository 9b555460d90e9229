/*
 * Special case that always reports the WATER_HIDING_SPOT case type.
 */
using UnityEngine;

public class HidingPlaceWater : SpecialCase {
	
	public override CaseType CaseType { get { return CaseType.WATER_HIDING_SPOT; } }
	
}
