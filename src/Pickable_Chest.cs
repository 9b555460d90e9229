/*
 * Chest pickup that may not appear at all, and that pays orbs by section difficulty when opened.
 * Start keeps it only when the roll passes GameConstants.ChestApparitionPercentage, then sets
 * OrbsInChest from the map section at its z case. Picking it up lifts the chest, opens the lid and
 * brings up the lens flare. It also schedules one OrbFX per orb over 1.5 seconds, and each OrbFX
 * adds one money.
 */
using UnityEngine;

public class Pickable_Chest : Pickable {

	public GameObject TopLidGO;
	public LensFlare LensFlare;
	public GameObject OrbMeshGO;

	public int OrbsInChest = 0;

	private MapSection m_MapSection;
	private float lastOrbFXTime = 0f;

	void Start () {
		coll = GetComponent <BoxCollider>();

		// Range(0,100) gives 0 to 99, so with a percentage of 30 the chest stays on 31 of 100
		// rolls.
		if(UnityEngine.Random.Range(0,100) > GameConstants.ChestApparitionPercentage)
		{
			coll.enabled = false;
			gameObject.SetActive(false);
		}
		else
		{
			m_MapSection = MapManager.Instance.GetMapSectionForZ(Mathf.RoundToInt(transform.position.z * GridElement.CaseScaleInv.z));
			OrbsInChest = SetOrbCountFromDifficulty(m_MapSection);
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			coll.enabled = false;
			ApplyPickableEffect();
		}
	}

	public static int SetOrbCountFromDifficulty(MapSection section)
	{
		if(section == null)
		{
			Debug.LogError("Section is null. Can't set orbs in chest");
			return 5;

		}
		switch (section.m_SectionType) 
		{
			case SectionType.EASY:
				return 5;
			case SectionType.MEDIUM:
				return 10;
			case SectionType.HARD:
				return 25;
			case SectionType.EXTREME:
				return 50;
		}

		Debug.LogError("SectionType not recognized. Can't set orbs in chest");

		return 5;
	}

	public override void ApplyPickableEffect()
	{
		SoundManager.Instance.Play(PickUpSound);

		LeanTween.cancel(gameObject);

		LeanTween.moveLocalY(gameObject,15,.3f).setOnComplete((ce)=>{


			SoundManager.Instance.Play(SoundManager.Instance.ChestOpenSound);
			LeanTween.rotateLocal(TopLidGO, new Vector3(-90,0,0),.2f).setEase(LeanTweenType.easeInOutCubic);
			LeanTween.value(gameObject, updateLensFlareIntensity, 0, .45f , .2f);
			LeanTween.moveLocalY(OrbMeshGO,15,.4f);

			// Payouts are spread evenly over 1.5 s: with 10 orbs they come 0.15 s apart, and the
			// last lands at 1.5 s.
			float delay = 1.5f / (OrbsInChest);

			explosionScore.Play();

			OrbRewardWidget.Instance.DisplayOrbReward(OrbsInChest);

			for (int i = 0; i < OrbsInChest ; i++)
			{
				Invoke("OrbFX", delay * (i+1));
			}
			Invoke("StopFX", 1.5f);
			
			LeanTween.scale(gameObject, new Vector3(1f,1f,1f), 2.5f).setOnComplete((x)=>
			{
				LeanTween.value(gameObject, updateLensFlareIntensity, .45f,0 , .25f);
				LeanTween.scale(gameObject, Vector3.zero,.25f).setOnComplete((w)=>{
				});

			});

		});

		EventManager.Instance.FireEvent(EventType.PICKUP_CHEST);

	}

	void updateLensFlareIntensity(float value)
	{
		LensFlare.brightness = value;
	}

	void OrbFX()
	{
		// The money sound plays at most once every 0.3 s, but money is added on every call.
		if(Time.time > lastOrbFXTime + .3f)
		{
			SoundManager.Instance.Play(SoundManager.Instance.AddMoneySound);
			lastOrbFXTime = Time.time;
		}

		GameManager.Instance.AddMoney(1);
	}

	void StopFX()
	{
		explosionScore.Stop();
	}
}
