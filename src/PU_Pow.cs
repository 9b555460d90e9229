/*
 * Bomb power-up. It spawns a Bomb prefab at the player, scales it up over a quarter second, then
 * sets a blast radius of 20 and detonates it.
 */
using UnityEngine;

public class PU_Pow : PowerUp {

    public override PowerUpType Type
    {
        get
        {
            return PowerUpType.PU_POW;
        }
    }

    public override void TriggerPowerUp()
    {
        FXManager.Instance.PlayFeedbackText("POW!!",SoundManager.Instance.CamoStart,1f);

        GameObject bombGO = (GameObject)Instantiate(Resources.Load("Bomb"),PlayerControl.Instance.transform.position,Quaternion.identity);

        // Detonation waits for the scale tween's completion callback.
        LeanTween.scale(bombGO,new Vector3(1.25f,1.25f,1.25f),.25f).setLoopOnce().setOnComplete((t) => {
            Debug.LogError("BOOM");
            bombGO.GetComponent<Bomb>().BlastRadius = 20;
            bombGO.GetComponent<Bomb>().Detonate();
        });

    }
}
