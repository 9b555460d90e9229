/*
 * A detection-field case that never detects the player itself; instead it decides whether its
 * linked case, m_AffectedCase, is blindsided. When its own grid case blocks the view, it hides
 * itself and sets Blindsided on the linked case. Otherwise it lifts itself to the case height plus
 * GroundOffset, shows itself, and clears the flag.
 */
using UnityEngine;

public class DetectionFieldSpecialCase : DetectionFieldCase
{
    public DetectionFieldCase m_AffectedCase;

    public override void TryShowSelfAndChildren(float movableHeight)
    {
        // The parent height is stored first because CaseBlocksFOV compares it with the case
        // height.
        m_CurrentParentHeight = movableHeight;
        m_CurrentCaseHeight = MapManager.Instance.GetCaseHeight(OPTIM_CurrentGridCaseX, OPTIM_CurrentGridCaseY, OPTIM_CurrentGridCaseZ);
        if (CaseBlocksFOV(cached_MapManager.GetCaseType(OPTIM_CurrentGridCaseX, OPTIM_CurrentGridCaseY, OPTIM_CurrentGridCaseZ), m_CurrentCaseHeight))
        {
            m_AffectedCase.Blindsided = true;
            if (DEBUG_ShowLog)
                Debug.Log(name + " is being disabled 5");
            m_SelfGameObject.SetActive(false);
            m_CaseActive = false;

        }
        else
        {
            if (DEBUG_ShowLog)
                Debug.Log("height of current case : " + m_CurrentCaseHeight);
            transform.position = new Vector3(transform.position.x, (m_CurrentCaseHeight + GroundOffset), transform.position.z);

            m_SelfGameObject.SetActive(true);
            m_CaseActive = true;
            m_AffectedCase.Blindsided = false;
        }
    }

    public override bool CaseBlocksFOV(CaseType t, float height)
    {
        if (DEBUG_ShowLog)
            Debug.Log(name + " grid case : " + CurrentGridCase.ToString() + " has height:  " + height + " and case active : " + m_CaseActive);
        // A case blocks when it is an obstacle or hiding spot, or when the height gap is too
        // large: a parent height of 2, a case height of 5 and MaxHeightDifferenceWithMovable of 1
        // give a gap of 3, which is greater than 1, so it blocks.
        if (t == CaseType.OBSTACLE || t == CaseType.HIDING_SPOT || t == CaseType.WATER_HIDING_SPOT || Mathf.Abs(m_CurrentParentHeight - height) > MaxHeightDifferenceWithMovable)
            return true;
        return false;
    }

    /// <summary>
    /// Left empty, so this case never reports the player.
    /// </summary>
    public override void TryDetectPlayer()
    {
    }

}
