/*
 * Base for snapped grid objects with special cell behaviour: subclasses override the case type,
 * the occupied cells and the player enter and exit hooks, whose defaults only log a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialCase : Snappable {
    public virtual CaseType CaseType {
        get {return CaseType.FREE;}
    }

    public virtual List<Vector3> OccupiedCases {
        get {
            return new List<Vector3>() {
                CurrentGridCase
            };
        }
    }

    public virtual void PlayerEnteredCase() {
        Debug.LogWarning("This function should be overriden");
        // Does nothing by default
    }

    public virtual void PlayerExitedCase() {
        Debug.LogWarning("This function should be overriden");
        // Does nothing by default
    }
}
