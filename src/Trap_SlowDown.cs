/*
 * One-shot trap that slows the player, sinks itself and plays its sound. A MovementTimer ends the
 * slow-down after ScoreDuration.
 */
using UnityEngine;

public class Trap_SlowDown : Trap {

    public AudioClip m_TrapSoundEffect;
    public bool AlreadyTriggered;

    public override void ApplyTrapEffect() {

        if (AlreadyTriggered) {
            return;
        } else {
            AlreadyTriggered = true;
        }

        FXManager.Instance.PlayFeedbackText("TRIGGERED TRAP!");
        PlayerControl.Instance.StartSlowDown();
        LeanTween.moveLocalY(gameObject, -0.9f, 0.25f);
        // Clearing m_TrapActive also stops the base class from calling this method again.
        m_TrapActive = false;
        SoundManager.Instance.Play(m_TrapSoundEffect);

        MovementTimer myTimer = new MovementTimer();
        myTimer.Init(ScoreDuration, PlayerControl.Instance.StopSlowDown);
    }
}
