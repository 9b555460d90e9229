/*
 * A MOVE tracking event holding the movement direction and the destination case type. Both getters
 * unbox their entry, so Init or the two-argument constructor must run first.
 */
using UnityEngine;

public class TE_PlayerMovesEvent : TrackingEvent
{
    private string directionKey = "direction";
    private string destinationCaseTypeKey = "case_type";

    public TE_PlayerMovesEvent() : base(EventType.MOVE)
    {
    }

    public TE_PlayerMovesEvent(Vector3 direction, CaseType caseType) : base(EventType.MOVE)
    {
        Init(direction, caseType);
    }

    public void Init(Vector3 direction, CaseType caseType)
    {
        // Vector3 is a struct, so a boxed copy is stored and later changes to the caller's vector
        // do not reach the payload.
        SetData(directionKey, direction);
        SetData(destinationCaseTypeKey, caseType);
    }

    public Vector3 GetMovementDirection()
    {
        return (Vector3)GetData(directionKey);
    }

    public CaseType GetDestinationCaseType()
    {
        return (CaseType)GetData(destinationCaseTypeKey);
    }
}
