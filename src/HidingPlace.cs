/*
 * Special case whose type is HIDING_SPOT; holds two scene objects.
 */
using UnityEngine;

public class HidingPlace : SpecialCase {

	public GameObject m_Empty;
	public GameObject m_Full;

	public override CaseType CaseType { get { return CaseType.HIDING_SPOT; } }

}
