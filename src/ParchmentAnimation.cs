/*
 * Drives a reward parchment that the player breaks open with repeated hits. ShowNewParchment sets
 * the hit count, scales the object in, and starts the particles and tap hint. Each TryBreak uses
 * one hit and shakes the parchment harder each time, until the count reaches zero and
 * OpenParchment tweens the parts apart. Once the top part finishes moving, PanelLottery gives the
 * reward. HideParchment resets the parts to their closed poses and scales the whole object to
 * zero; Awake sets the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParchmentAnimation : MonoBehaviour {

	public static ParchmentAnimation Instance;

	public float AnimationDuration = 1;

	public GameObject TopParchment;
	public GameObject Sheet;
	public GameObject BottomParchment;
	public AudioClip OpenSound;
	public AudioClip RewardSound;
	public AudioClip ShowParchmentSound;
	public List<AudioClip> ShakeSounds = new List<AudioClip>();
	public ParticleSystem SealExplosion;
	public GameObject SealGO;
	public ParticleSystem PreciousParticles;
	public GameObject TapTuto;
	public GameObject FXGO;

	private Vector3 defaultPos;
	private GameObject m_SelfGameObject;

	public int HitsToBreak = 10;

	public float ShakeDuration = .05f;

	public float intensity = 10;

	private int tweenshake;

	// Use this for initialization
	void Awake () {
		m_SelfGameObject = gameObject;
		Instance = this;
	}

	void Start () {
		// The resting local position is captured here, and every shake returns to it.
		defaultPos = gameObject.transform.localPosition;
		CloseParchmentInstantly();
	}

	public void TryBreak()
	{
		HitsToBreak--;

		// Only the step that reaches exactly zero opens the parchment; later calls push the count
		// below zero and do nothing.
		if(HitsToBreak == 0)
		{
			OpenParchment();
		}
		else if(HitsToBreak > 0)
		{
			Shake();
		}
	}

	public void Shake()
	{
		SoundManager.Instance.Play(ShakeSounds[Random.Range(0,ShakeSounds.Count)]);
		// Offsets are random within ±intensity, and intensity grows by 0.5 per shake, so from 10
		// the fifth shake ranges over ±12.
		Vector3 offset = new Vector3(Random.Range(-intensity,intensity),Random.Range(-intensity,intensity),transform.localPosition.z);

		tweenshake = LeanTween.moveLocal(gameObject, defaultPos+offset, ShakeDuration )
		.setLoopPingPong(3).setOnComplete((x) => {
			LeanTween.moveLocal(gameObject, defaultPos, ShakeDuration);
		}).id;

		intensity += .5f;
	}

	public void OpenParchment()
	{

		FXManager.Instance.HeavyScreenShake();

		// The reward is given only after the top part has finished sliding, AnimationDuration
		// seconds after opening starts.
		LeanTween.moveLocalY(TopParchment, 400, AnimationDuration).setOnComplete((w) => {

			SoundManager.Instance.Play(RewardSound);
            
            PanelLottery.Instance.GetReward();

            PanelLottery.Instance.RewardHasBeenGiven();
		});

		LeanTween.moveLocalY(BottomParchment, -50, AnimationDuration);

		LeanTween.moveLocalY(Sheet, 0, AnimationDuration);
		LeanTween.scaleY(Sheet, 145, AnimationDuration);
		
		FXGO.SetActive (true);
		LeanTween.scale(FXGO, Vector3.one, AnimationDuration);
		LeanTween.scale(SealGO, Vector3.zero, .1f);

		SealExplosion.Play();
		SoundManager.Instance.Play(OpenSound);

		PreciousParticles.Stop();
		
		TapTuto.SetActive(false);

	}

	/// <summary>
	/// These fixed numbers are the closed layout; only y changes for each position, and x and z are
	/// kept.
	/// </summary>
	public void CloseParchmentInstantly()
	{
		Vector3 temp = TopParchment.transform.localPosition;
		TopParchment.transform.localPosition = new Vector3(temp.x,204,temp.z);

		temp = Sheet.transform.localPosition;
		Sheet.transform.localPosition = new Vector3(temp.x,202,temp.z);
		Sheet.transform.localScale = new Vector3(45,25,2.2f);
		
		temp = BottomParchment.transform.localPosition;
		BottomParchment.transform.localPosition = new Vector3(temp.x,170,temp.z);

		FXGO.transform.localScale = Vector3.zero;
		FXGO.SetActive(false);

		SealGO.transform.localScale = new Vector3(15,15,15);

		PreciousParticles.Stop();
		
		TapTuto.SetActive(false);

	}

	public void HideParchment()
	{
		CloseParchmentInstantly();
		m_SelfGameObject.transform.localScale = Vector3.zero;
	}

	public void ShowNewParchment(int hits)
	{
		HitsToBreak = hits;
		
		SoundManager.Instance.Play(ShowParchmentSound);
		LeanTween.scale(m_SelfGameObject, Vector3.one, .5f).setOnComplete((w)=>{
			LeanTween.scale(m_SelfGameObject, new Vector3(1.2f,1.2f,1.2f), .1f).setLoopOnce();
		});

		PreciousParticles.Play();
		
		TapTuto.SetActive(true);

	}
}
