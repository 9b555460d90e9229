/*
 * Watchtower enemy that turns its head toward detectionCase every frame, accepts every case type,
 * and on death adds a smoke effect at m_rotationTargetGO and hides it before running the base
 * kill.
 */
using UnityEngine;

public class EnemyWatchtower : Enemy
{
    public GameObject m_rotationTargetGO;
    public GameObject head;
    public GameObject detectionCase;

    public override bool IsCaseCompatible(CaseType _caseType)
    {
        return true;
    }

    void Update()
    {
        head.transform.LookAt(detectionCase.transform.position);
    }

    public override bool TryKill(bool forceKill)
    {
        // The particles play and the target is hidden before base.TryKill decides, so this also
        // happens when the kill is refused.
        FXManager.Instance.PlaySmoleParticles(m_rotationTargetGO.transform.position);

        m_rotationTargetGO.SetActive(false);

        return base.TryKill(forceKill);
    }
}
