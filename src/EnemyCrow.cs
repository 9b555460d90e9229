/*
 * Crow enemy that treats every case type as walkable, so terrain never rejects its moves.
 */
using UnityEngine;

public class EnemyCrow : Enemy
{
    public override bool IsCaseCompatible(CaseType _caseType)
    {
        return true;
    }
}
