using UnityEngine;

public class Trap_Burning : Trap {
    public override void ApplyTrapEffect() {
        PlayerControl.Instance.StartBurning();

        ScoreTimer myTimer = new ScoreTimer();
        // Burning has no one-shot flag and m_TrapActive stays set, so each move onto the cell
        // restarts it.
        myTimer.Init(ScoreDuration, PlayerControl.Instance.StopBurning);
    }
}
