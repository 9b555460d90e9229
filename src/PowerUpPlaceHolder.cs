/*
 * Grid spot that turns into a random or forced power-up at Start. It either adds the matching
 * PowerUp component to itself, with itself as Appearance and a duration where the type uses one,
 * or deactivates itself when the appearance roll fails. TriggerPickUp plays the pickup feedback,
 * stores the power-up once the bounce ends, and flies the object to the power-up button.
 */
using UnityEngine;

public class PowerUpPlaceHolder : Snappable {

    public ParticleSystem PickUpParticles;
    public AudioClip PickUpSound;

    public static int PercentageOfAppearance = 25;

    public bool ForcePowerUpType = false;
    public PowerUpType TypeForced;

    public int ForceDuration = 12;

    void Start()
    {
        if(ForcePowerUpType == true)
        {
            if (TypeForced == PowerUpType.PU_UNDEFINED)
            {
                // An undefined forced type becomes the enum value cast from a roll of 0 to 4.
                TypeForced = (PowerUpType)Random.Range(0, 5);
            }
            ReplaceWithPowerUp(TypeForced, ForceDuration);
        }

        else
        {
            TryReplaceWithPowerUp();
        }
    }

    public void TryReplaceWithPowerUp()
    {
        // With the default 25, rolls 0 to 25 keep the spot, which is 26 of 100.
        if(Random.Range(0,100) > PercentageOfAppearance)
        {
            gameObject.SetActive(false);
        }
        else 
        {
            // Range(0,4) gives 0 to 3, one value fewer than the forced branch.
            PowerUpType puToUse = (PowerUpType)Random.Range(0, 4);
            ReplaceWithPowerUp(puToUse, GameConstants.PowerUpDuration);
        }
    }

    public void ReplaceWithPowerUp(PowerUpType puType, int duration)
    {
        switch (puType)
        {
            case PowerUpType.PU_CAMO:
                PowerUp powerUp = gameObject.AddComponent<PU_Camo>();
                powerUp.Appearance = this;
                powerUp.Duration = duration;
                break;
            case PowerUpType.PU_CLONE:
                powerUp = gameObject.AddComponent<PU_Clone>();
                powerUp.Appearance = this;
                powerUp.Duration = duration;
                break;
            case PowerUpType.PU_MAKE_IT_RAIN:
                powerUp = gameObject.AddComponent<PU_OrbRain>();
                // Orb rain and pow get no duration.
                powerUp.Appearance = this;
                break;
            case PowerUpType.PU_POW:
                powerUp = gameObject.AddComponent<PU_Pow>();
                powerUp.Appearance = this;
                break;
            case PowerUpType.PU_SPEED:
                powerUp = gameObject.AddComponent<PU_Speed>();
                powerUp.Duration = duration;
                powerUp.Appearance = this;
                break;
            default:
                Debug.LogError("ERROR WITH TYPE OF POWER UP");
                break;
        }
    }

    public void TriggerPickUp(PowerUp pu)
    {

        SoundManager.Instance.Play(PickUpSound);

        LeanTween.cancel(gameObject);

        LeanTween.moveLocalY(gameObject,15,.2f);

		LeanTween.scale(gameObject, new Vector3(1.5f,1.5f,1.5f),0.1f).setLoopPingPong(2).setOnComplete((x)=>{
			
			PickUpParticles.Play();

			SoundManager.Instance.Play(SoundManager.Instance.PowerUpSound);
			FXManager.Instance.HeavyScreenShake();

			// The power-up is stored only when the bounce finishes, not when the pickup starts.
			PowerUpManager.Instance.StorePowerUp(pu);

            LeanTween.move(gameObject, Button_AvailablePowerUp.Instance.WorldPosition, .5f);

            LeanTween.scale(gameObject, Vector3.zero, .5f).setOnComplete((w)=>{
            });


		});

        EventManager.Instance.FireEvent(EventType.PICKUP_POWERUP);

    }


}
