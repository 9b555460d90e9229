/*
 * A KILL_ENEMY tracking event carrying the killed enemy's type, the case type it stood on, a
 * previous case type, and hidden and dashing flags as payload entries. Init writes all five
 * entries, and each getter unboxes one of them.
 */
using UnityEngine;

public class TE_EnemyKilledEvent : TrackingEvent
{
    private string enemyTypeKey = "enemy_type";
    private string enemyCaseTypeKey = "enemy_case_type";
    private string prevCaseKey = "previous_case_type";
    private string hiddenStatusKey = "hidden_status";
    private string dashingStatusKey = "dashing_status";

    /// <summary>
    /// This form needs Init before any getter is used, because unboxing a missing (null) entry into
    /// an enum or bool throws.
    /// </summary>
    public TE_EnemyKilledEvent() : base(EventType.KILL_ENEMY)
    {
    }

    public TE_EnemyKilledEvent(EnemyType enemyType, CaseType enemyCaseType, CaseType prevCase, bool hiddenStatus, bool dashingStatus) : base(EventType.KILL_ENEMY)
    {
        Init(enemyType, enemyCaseType, prevCase, hiddenStatus, dashingStatus);
    }

    /// <summary>
    /// Calling Init again overwrites every entry, so one instance can be reused.
    /// </summary>
    public void Init(EnemyType enemyType, CaseType enemyCaseType, CaseType prevCase, bool hiddenStatus, bool dashingStatus)
    {
        SetData(enemyTypeKey, enemyType);
        SetData(enemyCaseTypeKey, enemyCaseType);
        SetData(prevCaseKey, prevCase);
        SetData(hiddenStatusKey, hiddenStatus);
        SetData(dashingStatusKey, dashingStatus);
    }

    public EnemyType GetEnemyType()
    {
        return (EnemyType)GetData(enemyTypeKey);
    }

    public CaseType GetEnemyCaseType()
    {
        return (CaseType)GetData(enemyCaseTypeKey);
    }

    public CaseType GetPreviousCaseType()
    {
        return (CaseType)GetData(prevCaseKey);
    }

    public bool GetHiddenStatus()
    {
        return (bool)GetData(hiddenStatusKey);
    }

    public bool GetDashingStatus()
    {
        return (bool)GetData(dashingStatusKey);
    }
}
