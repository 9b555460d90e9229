/*
 * One-shot trap that confuses the player and ends it through a MovementTimer after ScoreDuration.
 * It also plays the gas particles at the trap.
 */
using UnityEngine;

public class Trap_Confusion : Trap {
    public bool AlreadyTriggered;

    public override void ApplyTrapEffect() {
        // m_TrapActive stays true, so the base class keeps calling this method, and this flag
        // blocks repeats.
        if (AlreadyTriggered) {
            return;
        } else {
            AlreadyTriggered = true;
        }

        FXManager.Instance.PlayFeedbackText("TRIGGERED TRAP!");
        PlayerControl.Instance.StartConfusion();

        MovementTimer myTimer = new MovementTimer();
        myTimer.Init(ScoreDuration, PlayerControl.Instance.StopConfusion);

        // The particles take the trap's x and z but a fixed y of -2.5.
        FXManager.Instance.gasReleaseParticles.transform.position = new Vector3(gameObject.transform.position.x, -2.5f, gameObject.transform.position.z);
        FXManager.Instance.gasReleaseParticles.Play();
    }
}
