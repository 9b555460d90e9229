/*
 * Armadillo enemy that travels rolled up with its detection field off, and stands up with the
 * field on whenever it reaches a step, pauses at random, or gets a stop inserted.
 * EnableDetectionField and DisableDetectionField switch the standing and rolled bodies together
 * with the field. GenerateStop inserts a stop at the current case and schedules itself again after
 * a random interval.
 */
using UnityEngine;
using System.Linq;

public class EnemyArmadillo : Enemy
{
    public GameObject bodyRolled;
    public GameObject bodyStanding;
    private bool initedStops;

    public float minStopTime = 1.0f;
    public float maxStopTime = 10.0f;

    /// <summary>
    /// Unlike the base version this has no IsAlive check. The field is disabled both before and
    /// after the path is started, because MoveToNextPathStep may have enabled it on its random
    /// pause.
    /// </summary>
    public override void TryFindPathToNextPatrolStep()
    {
        if (PatrolSteps.Count == 0)
            return;

        DisableDetectionField();


        m_MainPath = FindPathTo(PatrolSteps[currentPathStepIndex].CurrentGridCase);

        if (m_MainPath != null)
        {
            MoveToNextPathStep();

            DisableDetectionField();
        }
        else
        {
            Debug.LogError(name + "No path found to path step index : " + currentPathStepIndex);
        }

    }

    /// <summary>
    /// The field is enabled on every arrival, so the armadillo stands while it performs a step's
    /// actions. Removed steps also have their GameObject destroyed here.
    /// </summary>
    public override void ArrivedAtCurrentDestination()
    {
        EnableDetectionField();

        if (PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached != null && currentPathStepActionIndex < PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached.Count)
        {
            
            ApplyMovementDirection(PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached[currentPathStepActionIndex]);
            currentPathStepActionIndex++;

            Invoke("ArrivedAtCurrentDestination", PatrolSteps[currentPathStepIndex].ActionDuration*MovementMultiplier);
        }
        else
        {
            MovablePathStep lastStep = PatrolSteps[currentPathStepIndex];
            if (PatrolSteps[currentPathStepIndex].RemoveStepOnArrivel)
            {
                PatrolSteps.RemoveAt(currentPathStepIndex);
                Destroy(lastStep.gameObject);
                EnableDetectionField();
            }
            else
            {
                BecomeNormal();
                currentPathStepIndex++;
            }


            currentPathStepActionIndex = 0;

            if (currentPathStepIndex >= PatrolSteps.Count)
            {
                currentPathStepIndex = 0;

                if (ReversePathOnEnd)
                {
                    ReversePath();
                }
            }

            TryFindPathToNextPatrolStep();
        }
    }

    public override void MoveToNextPathStep()
    {
        // An enemy whose z position, converted to cases through CaseScaleInv, lies more than
        // MAXIMUM_DEPTH_OF_FIELD_CASES beyond the player's cached case does not move, and only
        // retries after one scaled step delay.
        if (transform.position.z * GridElement.CaseScaleInv.z > (PlayerControl.CachedGridCase.z + MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES))
            Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);
        else
        {
            // Range returns 0–99, so values 0–19 give a 20% chance on each tick to stand with the
            // field on and skip the move.
            if (UnityEngine.Random.Range(0, 100) < 20)
            {
                EnableDetectionField();
                Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);
                return;
            }

            DisableDetectionField();

            if (m_MainPath != null && m_MainPath.Count > 0)
            {
                PathNode nextStep = m_MainPath[0];
                Vector3 relativeMovement = new Vector3(nextStep.X - CurrentGridCase.x, nextStep.Y - CurrentGridCase.y, nextStep.Z - CurrentGridCase.z);

                TryMoveToCaseRelative(relativeMovement);

                m_MainPath.RemoveAt(0);
                Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);   // On prévoit l'appel du prochain pas de mouvement d'ici X secondes
            }
            else
            {
                ArrivedAtCurrentDestination();
            }
        }
    }

    /// <summary>
    /// Uses the Armadillo Step prefab, and unlike the base version it never creates a return step
    /// when PatrolSteps is empty.
    /// </summary>
    public override void InsertTemporaryPatrolStep(int x, int y, int z)
    {
        GameObject GO = (GameObject)Instantiate(Resources.Load("Armadillo Step"), GridElement.GetRealWorldPositionFromGridCase(x, y, z), Quaternion.identity);
        MovablePathStep step = GO.GetComponent<MovablePathStep>();
        if (step != null)
        {
            CancelInvoke("MoveToNextPathStep");
            CancelInvoke("ArrivedAtCurrentDestination");
            PatrolSteps.Insert(currentPathStepIndex, step);

            TryFindPathToNextPatrolStep();

            // TryFindPathToNextPatrolStep() appelle DisableDetectionField() ; il se peut que pour cette raison, on commence une invocation au changement d'étape.
            // Celle qui suit ne peut donc pas demarrer
            EnableDetectionField();
        }

    }

    private void EnableDetectionField()
    {
        m_FieldOfDetection.enabled = true;
        m_FieldOfDetection.gameObject.SetActive(true);
        UpdateFOV();

        bodyStanding.SetActive(true);
        bodyRolled.SetActive(false);
    }

    private void DisableDetectionField()
    {
        m_FieldOfDetection.gameObject.SetActive(false);
        m_FieldOfDetection.enabled = false;
        m_FieldOfDetection.Disable();

        bodyStanding.SetActive(false);
        bodyRolled.SetActive(true);
    }

    private void GenerateStop()
    {
        initedStops = true;
        this.InsertTemporaryPatrolStep(CurrentGridCase);

        // With min 1, max 10 and an animation duration of 0.3, the next stop comes 1.3 to 10.3 s
        // later.
        float time = UnityEngine.Random.Range(minStopTime, maxStopTime) + MovementAnimationDuration;
        Invoke("GenerateStop", time);
    }
}
