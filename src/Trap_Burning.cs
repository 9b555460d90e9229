/*
 * Trap that sets the player burning, then stops it through a MovementTimer after ScoreDuration.
 */
using UnityEngine;

public class Trap_Burning : Trap {
    public override void ApplyTrapEffect() {
        PlayerControl.Instance.StartBurning();

        MovementTimer myTimer = new MovementTimer();
        myTimer.Init(ScoreDuration, PlayerControl.Instance.StopBurning);
    }
}
