/*
 * A detection case that sees only over water. Any other case type blocks the view and the subtree,
 * in addition to the base height rule. Its player check reads the static grid case cached when the
 * player moves. Unlike the base check, it does not skip a player whose water state is hidden, and
 * it logs each detection.
 */
using UnityEngine;

public class DetectionFieldCaseWater : DetectionFieldCase
{
    public override void TryDetectPlayer()
    {
        // SendMovementEvent updates CachedGridCase before firing the event, so on a movement event
        // this matches the move that triggered the call.
        Vector3 CachedPlayerGridCase = PlayerControl.CachedGridCase;

        if (DEBUG_ShowLog)
            Debug.Log(name + " Player has moved. Trying to detect on " + OPTIM_CurrentGridCaseX + " " + OPTIM_CurrentGridCaseZ + " and player is " + PlayerControl.Instance.CurrentGridCase + " and case active : " + m_CaseActive);

        if ((int)CachedPlayerGridCase.x == OPTIM_CurrentGridCaseX
            && (int)CachedPlayerGridCase.z == OPTIM_CurrentGridCaseZ && m_CaseActive)
        {
            if (PlayerControl.Instance.BushState != MovableState.HIDDEN
                || PlayerControl.Instance.BushState == MovableState.HIDDEN && PlayerControl.Instance.IsMoving())
            {
                if (PlayerControl.Instance.CamouflageState != MovableState.HIDDEN)
                {
                    Debug.LogError(name + " PLAYER DETECTED on " + OPTIM_CurrentGridCaseX + " " + OPTIM_CurrentGridCaseZ);
                    PlayerControl.Instance.Detected();
                }
            }
        }
    }

    public override bool CaseBlocksFOV(CaseType t, float height)
    {
        if (t != CaseType.WATER
            || base.CaseBlocksFOV(t, height))
        {
            return true;
        }

        return false;
    }
}
