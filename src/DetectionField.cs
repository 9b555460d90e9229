/*
 * The root of a detection field. It links its first-row cases and special cases to itself. On each
 * show request it derives a grid direction from its own y rotation, updates every case's grid
 * position from the given origin, and asks the cases to show themselves against the given height.
 * Disable and hide requests pass straight down to the cases; Disable also detaches each case from
 * player movement.
 */
using UnityEngine;
using System.Collections.Generic;


public class DetectionField : MonoBehaviour
{
    public bool DEBUG_ShowLog;

    public Vector2 CurrentOrientation;

    public List<DetectionFieldCase> FirstRow = new List<DetectionFieldCase>();
    public List<DetectionFieldSpecialCase> SpecialCases = new List<DetectionFieldSpecialCase>();

    private void Awake()
    {
        // Orientation must be set before the cases compute their positions, because they read it
        // in UpdateRealGridCase.
        UpdateCurrentOrientation();

        foreach (DetectionFieldCase detectionCase in FirstRow)
        {
            detectionCase.SetRoot(this);
        }

        foreach (DetectionFieldSpecialCase detectionCase in SpecialCases)
        {
            detectionCase.SetRoot(this);
        }
    }

    public void Disable()
    {
        foreach(DetectionFieldCase detectionCase in FirstRow)
        {
            detectionCase.DisableSelfAndHideChildren();
        }

        foreach (DetectionFieldSpecialCase detectionCase in SpecialCases)
        {
            detectionCase.DisableSelfAndHideChildren();
        }
    }

    public void HideSelfAndChildren()
    {
        foreach (DetectionFieldCase detectionCase in FirstRow)
        {
            detectionCase.HideSelfAndHideChildren();
        }

        foreach (DetectionFieldSpecialCase detectionCase in SpecialCases)
        {
            detectionCase.HideSelfAndHideChildren();
        }
    }

    public void TryShowSelfAndChildren(float height, int x, int y, int z)
    {
        UpdateCurrentOrientation();

        // Every case's grid position is updated, special cases first, before any case is shown.
        // Special cases are then tried before the first row.
        foreach (DetectionFieldSpecialCase detectionCase in SpecialCases)
        {
            detectionCase.UpdateRealGridCase(x,y,z);
        }

        foreach (DetectionFieldCase detectionCase in FirstRow)
        {
            detectionCase.UpdateRealGridCase(x,y,z);
        }

        foreach (DetectionFieldSpecialCase detectionCase in SpecialCases)
        {
            detectionCase.TryShowSelfAndChildren(height);
        }
        
        foreach (DetectionFieldCase detectionCase in FirstRow)
        {
            detectionCase.TryShowSelfAndChildren(height);
        }
    }

    /// <summary>
    /// Maps the y rotation to the nearest grid direction: below 45 or from 315 is up, below 135
    /// right, below 225 down, and the rest left.
    /// </summary>
    protected void UpdateCurrentOrientation()
    {
        // Unity reports eulerAngles.y in the 0 to 360 range. For example, 100 degrees gives right
        // and 300 gives left.
        float yRot = transform.eulerAngles.y;

        if (yRot < 45 || yRot >= 315)
            CurrentOrientation = Vector2.up;
        else if (yRot < 135)
            CurrentOrientation = Vector2.right;
        else if (yRot < 225)
            CurrentOrientation = Vector2.down;
        else 
            CurrentOrientation = Vector2.left;
    }

    private void Update()
    {
        if (DEBUG_ShowLog)
        {
            Debug.Log(CurrentOrientation.ToString());
        }
    }
}
