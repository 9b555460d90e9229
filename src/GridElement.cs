/*
 * Converts between world positions and grid cases, where a case spans 9 units on each axis. It
 * also gives an object's case, its snapped position, its facing, and grid distances. The static
 * conversion truncates toward zero, while CurrentGridCase and SnappedRealWorldPosition round to
 * the nearest case, so the two can disagree by one case. Distances and general direction use only
 * x and z and ignore height.
 */
using UnityEngine;

public class GridElement : MonoBehaviour
{
    public static Vector3 CaseScale = new Vector3(9, 9, 9);
    /// <summary>
    /// Must stay the reciprocal of CaseScale, since the conversions multiply by it instead of
    /// dividing by CaseScale.
    /// </summary>
    public static Vector3 CaseScaleInv = new Vector3(1f / 9f, 1f / 9f, 1f / 9f);

    public MovementDirection GetCurrentOrientation()
    {
        float y = transform.eulerAngles.y;

        MovementDirection res;

        // Yaw quadrants centred on 0, 90, 180 and 270 degrees; eulerAngles.y is in [0, 360), so
        // the up quadrant also takes 315 and above: 350 is LOOK_UP.
        if (y < 45f || y >= 315f)
            res = MovementDirection.LOOK_UP;
        else if (y < 135f)
            res = MovementDirection.LOOK_RIGHT;
        else if (y < 225f)
            res = MovementDirection.LOOK_DOWN;
        else
            res = MovementDirection.LOOK_LEFT;
        return res;
    }

    public static Vector3 GetRealWorldPositionFromGridCase(Vector3 gridCase)
    {
        return GetRealWorldPositionFromGridCase((int)gridCase.x, (int)gridCase.y, (int)gridCase.z);
    }

    public static Vector3 GetRealWorldPositionFromGridCase(int x, int y, int z)
    {
        // The scale components are cast to int; case (2, 0, -1) gives (18, 0, -9).
        return new Vector3(x * (int)CaseScale.x, y * (int)CaseScale.y, z * (int)CaseScale.z);
    }

    public static Vector3 GetGridCaseFromRealWorldPosition(Vector3 realWorldPosition)
    {
        // The int cast truncates toward zero: x 17 gives 1.89 and case 1, and x -5 gives -0.56 and
        // case 0.
        return new Vector3((int)(realWorldPosition.x * CaseScaleInv.x), (int)(realWorldPosition.y * CaseScaleInv.y), (int)(realWorldPosition.z * CaseScaleInv.z));
    }

    /// <summary>
    /// Scratch field that each property read overwrites.
    /// </summary>
    protected Vector3 currentPos;

    public Vector3 CurrentGridCase
    {
        get
        {
            currentPos = transform.position;
            return new Vector3(Mathf.RoundToInt(currentPos.x * CaseScaleInv.x), Mathf.RoundToInt(currentPos.y * CaseScaleInv.y), Mathf.RoundToInt(currentPos.z * CaseScaleInv.z));
        }
    }

    public Vector3 SnappedRealWorldPosition
    {
        get
        {
            currentPos = transform.position;
            // Rounds to the nearest case, as CurrentGridCase does; x 17 gives case 2 and snaps to
            // 18.
            return new Vector3(Mathf.RoundToInt(currentPos.x * CaseScaleInv.x) * (int)CaseScale.x, Mathf.RoundToInt(currentPos.y * CaseScaleInv.y) * (int)CaseScale.y, Mathf.RoundToInt(currentPos.z * CaseScaleInv.z) * (int)CaseScale.z);
        }
    }

    public int DistanceFromGridCase(int x, int y, int z)
    {
        return DistanceFromGridCase(new Vector3(x,y,z));
    }

    public int DistanceFromGridCase(Vector3 gridCase)
    {
        // CurrentGridCase reads the transform and is recomputed on each access, here twice.
        int dx = Mathf.Abs((int)gridCase.x - (int)CurrentGridCase.x);
        int dz = Mathf.Abs((int)gridCase.z - (int)CurrentGridCase.z);

        // Largest of the x and z gaps, so a diagonal step counts as one: from (0, _, 0) to (3, _,
        // -2) the distance is 3.
        return Mathf.Max(dx, dz);
    }

    public static int DistanceFromGridCase(Vector3 gridCase1, Vector3 gridCase2)
    {
        int dx = Mathf.Abs((int)gridCase1.x - (int)gridCase2.x);
        int dz = Mathf.Abs((int)gridCase1.z - (int)gridCase2.z);

        return Mathf.Max(dx, dz);
    }

    public Vector3 GetGeneralDirection(Vector3 gridCase)
    {
        int dx = (int)gridCase.x - (int)CurrentGridCase.x;
        int dz = (int)gridCase.z - (int)CurrentGridCase.z;

        // Ties go to x, so dx 2 and dz -2 give (1, 0, 0); the same case (both 0) gives (-1, 0, 0).
        if (Mathf.Abs(dx) >= Mathf.Abs(dz))
        {
            if (dx > 0)
            {
                return new Vector3(1, 0, 0);
            }
            else
            {
                return new Vector3(-1, 0, 0);
            }
        }
        else
        {
            if (dz > 0)
            {
                return new Vector3(0, 0, 1);
            }
            else
            {
                return new Vector3(0, 0, -1);
            }
        }
    }
}
