/*
 * Grid-snapped item collected when a Player-tagged collider enters its trigger. The collider is
 * switched off first so the pickup fires once. ApplyPickableEffect then plays a sound and bounces
 * the item; when the bounce ends, it adds any score or money, flies the item to the money widget
 * and destroys it.
 */
using UnityEngine;

public class Pickable : Snappable {

	public int ScoreAddedOnPickup = 100;
	public int MoneyAddedOnPickup = 0;

	public ParticleSystem explosionScore;

	public AudioClip PickUpSound;
	public AudioClip ScoringSound;
	
	protected BoxCollider coll;

	void Start () {
		coll = GetComponent <BoxCollider>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			coll.enabled = false;
			ApplyPickableEffect();
		}
	}



	public virtual void ApplyPickableEffect()
	{
		SoundManager.Instance.Play(PickUpSound);

		// Pending tweens on the item are cancelled so they don't mix with the pickup animation.
		LeanTween.cancel(gameObject);

		LeanTween.moveLocalY(gameObject,15,.2f).setOnComplete((ce)=>{
		});

		LeanTween.scale(gameObject, new Vector3(1.5f,1.5f,1.5f),0.1f).setLoopPingPong(2).setOnComplete((x)=>{

			if(ScoreAddedOnPickup > 0)
			{

				GameManager.Instance.AddScore(ScoreAddedOnPickup);

				explosionScore.Play();
				SoundManager.Instance.Play(ScoringSound);
				FXManager.Instance.HeavyScreenShake();
			}

			if(MoneyAddedOnPickup > 0)
				GameManager.Instance.AddMoney(MoneyAddedOnPickup,true);

			LeanTween.move(gameObject, MoneyWidget.Instance.WorldPosition,.5f);

			LeanTween.scale(gameObject, Vector3.zero,.5f).setOnComplete((w)=>{
				Destroy(gameObject);
			});


		});

		EventManager.Instance.FireEvent(EventType.PICKUP_ITEM);

	}
}
