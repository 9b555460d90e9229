/*
 * Teleporting enemy. FindPathTo returns only the target case, so MoveToNextPathStep reaches each
 * patrol step with a single TryTeleportToCaseRelative, with the field of detection forced off from
 * the teleport until arrival. ArrivedAtCurrentDestination matches the base step logic except that
 * action durations are not scaled by MovementMultiplier and there is no IsAlive check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EnemyShinobi : Enemy
{
    /// <summary>
    /// A one-node list holding only the target case, with no cases in between, so the next move
    /// jumps straight there.
    /// </summary>
    public override List<PathNode> FindPathTo(int x, int y, int z)
    {
        List<PathNode> nodes = new List<PathNode>();
        PathNode node = new PathNode(null, x, y, z, null);
        nodes.Add(node);
        return nodes;
    }

    public override void MoveToNextPathStep()
    {
        if (transform.position.z * GridElement.CaseScaleInv.z > (PlayerControl.CachedGridCase.z + MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES))
            Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);
        else
        {
            if (m_MainPath != null && m_MainPath.Count > 0)
            {
                PathNode nextStep = m_MainPath[0];
                Vector3 relativeMovement = new Vector3(nextStep.X - CurrentGridCase.x, nextStep.Y - CurrentGridCase.y, nextStep.Z - CurrentGridCase.z);

                // A zero offset, such as a patrol step on the enemy's own case, skips the teleport
                // but still consumes the node.
                if (relativeMovement != Vector3.zero)
                {
                    ForceFOVOff(true);
                    TryTeleportToCaseRelative(relativeMovement);
                }

                m_MainPath.RemoveAt(0);
                Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);   // On prévoit l'appel du prochain pas de mouvement d'ici X secondes
            }
            else
            {
                // The field is switched back on only after the arrival logic, which may already
                // have started the path to the next step.
                ArrivedAtCurrentDestination();
                ForceFOVOff(false);
            }
        }
    }

    public override void ArrivedAtCurrentDestination()
    {
        // Si l'actuel PatrolStep demande une action (tourner, attendre, etc), on met à jour les variables de temps pour attendre leur fin
        if (PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached != null && currentPathStepActionIndex < PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached.Count)
        {
            ApplyMovementDirection(PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached[currentPathStepActionIndex]);
            currentPathStepActionIndex++;

            // This delay is not multiplied by MovementMultiplier, so alerts do not change how long
            // the actions take.
            Invoke("ArrivedAtCurrentDestination", PatrolSteps[currentPathStepIndex].ActionDuration);
        }
        // Sinon (pas d'action à déclencher sur l'étape actuelle), on passe à l'étape suivante
        else
        {
            if (PatrolSteps[currentPathStepIndex].RemoveStepOnArrivel)
            {
                PatrolSteps.RemoveAt(currentPathStepIndex);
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
}
