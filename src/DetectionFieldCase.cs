/*
 * One cell of a detection field, arranged in a tree under a DetectionField. Its grid offset is
 * fixed when the root is set. Each show request turns that offset by the root's orientation to
 * find the current grid case, then reads that case's type and height from the map. The case then
 * either hides itself and its subtree, hides only itself while still trying its children, or lifts
 * itself onto the ground, becomes active, checks the player and passes the request down. While it
 * is subscribed to player movement, an active case that shares the player's x and z triggers
 * detection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




public class DetectionFieldCase : GridElement
{
    /// <summary>
    /// This is the maximum height gap, in either direction, between a case and the height handed to
    /// it before the case blocks the view.
    /// </summary>
    public static float MaxHeightDifferenceWithMovable = 4.5f;
    /// <summary>
    /// A small lift above the case height, so the shown case sits just over the ground.
    /// </summary>
    public static float GroundOffset = 0.05f;

    public bool DoesNotDetectOrDisplay;

    public bool DEBUG_ShowLog;
    protected GameObject m_SelfGameObject;
    protected MapManager m_MapManager;

    public List<DetectionFieldCase> m_DetectionChildren = new List<DetectionFieldCase>();

    /// <summary>
    /// Only an active case can detect the player. The flag is set true only when the case is shown.
    /// </summary>
    protected bool m_CaseActive;
    protected float m_CurrentParentHeight;
    protected float m_CurrentCaseHeight;

    public Vector2 m_RootCaseOffset;

    /// <summary>
    /// This holds the same whole-step offset as m_RootCaseOffset, kept as separate ints.
    /// </summary>
    public int OPTIM_RootOffsetX;
    public int OPTIM_RootOffsetZ;

    public int OPTIM_CurrentGridCaseX;
    public int OPTIM_CurrentGridCaseY;
    public int OPTIM_CurrentGridCaseZ;

    /// <summary>
    /// When set, the case is handled like an undetectable one: it is hidden, but its children are
    /// still tried.
    /// </summary>
    public bool Blindsided;
    protected DetectionField RootDetectionField;

    /// <summary>
    /// Looks up MapManager.Instance the first time and reuses the stored reference afterwards.
    /// </summary>
    protected MapManager cached_MapManager
    {
        get
        {
            if (m_MapManager == null)
                m_MapManager = MapManager.Instance;

            return m_MapManager;
        }
    }


    private void Awake()
    {
        m_SelfGameObject = gameObject;

        // Picks a facing at random: -90, 90 or 180 degrees about y, or the existing rotation when
        // the roll is 3. The seed is reset from the clock after the roll, so it affects later
        // draws, not this one.
        int randomized = UnityEngine.Random.Range(0,4);
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        
        if(randomized == 0)
            transform.localEulerAngles = new Vector3(0, -90, 0);
        else if (randomized == 1)
            transform.localEulerAngles = new Vector3(0, 90, 0);
        else if (randomized == 2)
            transform.localEulerAngles = new Vector3(0, 180, 0);
    }

    private void Start()
    {
        // Subscribes at Start. Only DisableSelfAndHideChildren unsubscribes, so hidden cases keep
        // listening but fail the m_CaseActive check.
        PlayerControl.OnPlayerMovement += TryDetectPlayer;
    }


    public void SetRoot(DetectionField field)
    {
        RootDetectionField = field;

        // The local position is scaled by CaseScaleInv and rounded to whole grid steps. For
        // example, with CaseScaleInv.x at 0.5, a local x of 4 gives an offset of 2.
        m_RootCaseOffset = new Vector2(Mathf.RoundToInt(transform.localPosition.x * CaseScaleInv.x),
                                        Mathf.RoundToInt(transform.localPosition.z * CaseScaleInv.z));

        OPTIM_RootOffsetX = Mathf.RoundToInt(transform.localPosition.x * CaseScaleInv.x);
        OPTIM_RootOffsetZ = Mathf.RoundToInt(transform.localPosition.z * CaseScaleInv.z);

        foreach(DetectionFieldCase childDetectCase in m_DetectionChildren)
        {
            // Every case in the subtree gets the same root, so they all read one orientation.
            childDetectCase.SetRoot(field);
        }
    }

    /// <summary>
    /// Facing up adds the offset as is, and facing down negates it. Facing right maps offset (ox,
    /// oz) to x + oz and z - ox; facing left maps it to x - oz and z + ox. Example: offset (1, 2)
    /// from origin (10, 0, 10) facing right lands on x 12, z 9.
    /// </summary>
    public void UpdateRealGridCase(int x, int y, int z)
    {
        Vector2 orientation = RootDetectionField.CurrentOrientation;
        
        if (orientation.x != 0)
        {
            if (orientation.x > 0)
            {
                OPTIM_CurrentGridCaseX = x + OPTIM_RootOffsetZ;
                OPTIM_CurrentGridCaseY = y;
                OPTIM_CurrentGridCaseZ = z - OPTIM_RootOffsetX;
            }
            else
            {
                OPTIM_CurrentGridCaseX = x - OPTIM_RootOffsetZ;
                OPTIM_CurrentGridCaseY = y;
                OPTIM_CurrentGridCaseZ = z + OPTIM_RootOffsetX;
            }
        }
        else
        {
            if (orientation.y > 0)
            {
                OPTIM_CurrentGridCaseX = x + OPTIM_RootOffsetX;
                OPTIM_CurrentGridCaseY = y;
                OPTIM_CurrentGridCaseZ = z + OPTIM_RootOffsetZ;
            }
            else
            {
                OPTIM_CurrentGridCaseX = x - OPTIM_RootOffsetX;
                OPTIM_CurrentGridCaseY = y;
                OPTIM_CurrentGridCaseZ = z - OPTIM_RootOffsetZ;
            }
        }

        foreach (DetectionFieldCase childDetectCase in m_DetectionChildren)
        {
            // Children receive the same origin passed in, not this case's computed grid case.
            childDetectCase.UpdateRealGridCase(x, y, z);
        }
    }

    public virtual void DisableSelfAndHideChildren()
    {
        // After this the case no longer reacts to player movement until Start runs again.
        PlayerControl.OnPlayerMovement -= TryDetectPlayer;
        m_SelfGameObject.SetActive(false);
        if (DEBUG_ShowLog)
            Debug.Log(name + " is being disabled 3");
        m_CaseActive = false;

        foreach(DetectionFieldCase detectionCase in m_DetectionChildren)
        {
            detectionCase.DisableSelfAndHideChildren();
        }
    }

    public virtual void HideSelfAndHideChildren()
    {
        m_SelfGameObject.SetActive(false);
        if (DEBUG_ShowLog)
            Debug.Log(name + " is being disabled 2");
        m_CaseActive = false;

        foreach (DetectionFieldCase detectionCase in m_DetectionChildren)
        {
            detectionCase.HideSelfAndHideChildren();
        }
    }

    /// <summary>
    /// Used for undetectable or blindsided cases, so the view still reaches further cases behind
    /// them.
    /// </summary>
    public virtual void HideSelfAndTryChildren(float movableHeight)
    {
        if (DEBUG_ShowLog)
            Debug.LogError(name + " is being disabled 1");
        m_CaseActive = false;
        m_SelfGameObject.SetActive(false);

        foreach (DetectionFieldCase detectionCase in m_DetectionChildren)
        {
            detectionCase.TryShowSelfAndChildren(movableHeight);
        }
    }

    public virtual void TryShowSelfAndChildren(float movableHeight)
    { 
        if (DEBUG_ShowLog)
            Debug.LogError("Trying");

        // The height is stored first because CaseBlocksFOV and CaseIsIndetectable compare against
        // it.
        m_CurrentParentHeight = movableHeight;

        m_CurrentCaseHeight = MapManager.Instance.GetCaseHeight(
            OPTIM_CurrentGridCaseX,
            OPTIM_CurrentGridCaseY,
            OPTIM_CurrentGridCaseZ);

        CaseType type = cached_MapManager.GetCaseType(
            OPTIM_CurrentGridCaseX,
            OPTIM_CurrentGridCaseY,
            OPTIM_CurrentGridCaseZ);

        // Blocking is checked first and cuts off the whole subtree. An undetectable or blindsided
        // case hides only itself.
        if (CaseBlocksFOV(type, m_CurrentCaseHeight))
        {
            HideSelfAndHideChildren();
            if(DEBUG_ShowLog)
                Debug.Log(name + " is being disabled 4");
            m_CaseActive = false;
        }
        else if (CaseIsIndetectable(type, m_CurrentCaseHeight) || Blindsided)
        {
            HideSelfAndTryChildren(movableHeight);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, m_CurrentCaseHeight + GroundOffset, transform.position.z);

            m_SelfGameObject.SetActive(true);
            m_CaseActive = true;
            
            // The check runs at once, so a player already standing on a newly shown case is caught
            // without waiting for the next move.
            TryDetectPlayer();

            foreach (DetectionFieldCase detectionCase in m_DetectionChildren)
            {
                detectionCase.TryShowSelfAndChildren(movableHeight);
            }
        }
    }

    public virtual void TryDetectPlayer()
    {
        Vector3 CachedPlayerGridCase = PlayerControl.Instance.CurrentGridCase;

        if (DEBUG_ShowLog)
            Debug.Log(name + " Trying to detect on " + OPTIM_CurrentGridCaseX + " " + OPTIM_CurrentGridCaseZ + " and player is " 
            + PlayerControl.Instance.CurrentGridCase + " with CACHED :" + CachedPlayerGridCase + " and case active : " + m_CaseActive);

        // Only x and z are compared. A player whose water state is hidden is never detected by
        // this check.
        if ((int)CachedPlayerGridCase.x == OPTIM_CurrentGridCaseX
            && (int)CachedPlayerGridCase.z == OPTIM_CurrentGridCaseZ && m_CaseActive && PlayerControl.Instance.WaterState != MovableState.HIDDEN)
        {

            

            // A bush hides the player only while standing still; moving in a bush is still seen.
            // An active camouflage prevents detection in either case.
            if (PlayerControl.Instance.BushState != MovableState.HIDDEN
                || PlayerControl.Instance.BushState == MovableState.HIDDEN && PlayerControl.Instance.IsMoving())
            {
                if (PlayerControl.Instance.CamouflageState != MovableState.HIDDEN)
                {
                    PlayerControl.Instance.Detected();
                }
            }
            
        }
    }

    public virtual bool CaseBlocksFOV(CaseType t, float height)
    {
        // Example: with a parent height of 1, a case at height 6 (gap 5, above 4.5) blocks, as
        // does any obstacle or hiding spot.
        if (t == CaseType.OBSTACLE
            || t == CaseType.HIDING_SPOT
            || Mathf.Abs(m_CurrentParentHeight - height) > MaxHeightDifferenceWithMovable)
        {
            return true;
        }

        return false;
    }

    public virtual bool CaseIsIndetectable(CaseType t, float height)
    {
        if (t == CaseType.WATER_HIDING_SPOT
             || m_CurrentParentHeight - height > MaxHeightDifferenceWithMovable)
        {
            return true;
        }

        return false;
    }
}
