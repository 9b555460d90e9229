/*
 * Grid-snapped path step that holds movement directions, a removal-on-arrival flag and an action
 * duration.
 */
using System.Collections.Generic;

public class MovablePathStep : Snappable {

	public List<MovementDirection> m_ActionsOnStepReached = new List<MovementDirection>();

	public bool RemoveStepOnArrivel;

	public float ActionDuration;

}
