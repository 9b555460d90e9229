/*
 * Alarm trap that shows feedback, alerts the enemies, sinks itself, deactivates itself and plays a
 * sound. It then schedules StopAlert.
 */
using UnityEngine;

public class Trap_AlertEnemies : Trap {
    public AudioClip m_TrapSoundEffect;
    
    public override void ApplyTrapEffect() {
        FXManager.Instance.PlayFeedbackText("TRIGGERED ALARM!");
        Enemy.TriggerAlert();
        FXManager.Instance.DisplayAlarm();
        LeanTween.moveLocalY(gameObject, -0.9f, 0.25f);
        m_TrapActive = false;
        SoundManager.Instance.Play(m_TrapSoundEffect);

        MovementTimer myTimer = new MovementTimer();
        // A fixed 15 is passed here rather than ScoreDuration.
        myTimer.Init(15, StopAlert);
    }

    public void StopAlert() {
        FXManager.Instance.StopDisplayAlarm();
        Enemy.StopAlert();
    }
}
