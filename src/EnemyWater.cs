/*
 * Water enemy whose only walkable case types are FREE and WATER; water hiding spots and every
 * other listed type are rejected.
 */
using UnityEngine;

public class EnemyWater : Enemy
{

    public override bool IsCaseCompatible(CaseType _caseType)
    {
        bool result = false;
        switch (_caseType)
        {
            case CaseType.OBSTACLE:
                result = false;
                break;
            case CaseType.LOW_OBSTACLE:
                result = false;
                break;
            case CaseType.FREE:
                result = true;
                break;
            case CaseType.HIDING_SPOT:
                result = false;
                break;
            case CaseType.WATER:
                result = true;
                break;
            case CaseType.BREAKABLE:
                result = false;
                break;
            case CaseType.WATER_HIDING_SPOT:
                result = false;
                break;
            // An unlisted case type is logged as an error and treated as blocked.
            default:
                Debug.LogError("No casetype recognized");
                result = false;
                break;
        }

        return result;
    }
}
