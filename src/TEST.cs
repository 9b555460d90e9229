/*
 * A debug harness. Start checks that the event, medals and challenges managers respond, with each
 * check in its own try/catch so one failure is logged and the rest still run. It then optionally
 * registers sample challenges, resets the collection and unlocks listed items. Update maps keypad
 * and letter keys to firing test events or to challenge saving and loading. The Say listener logs
 * the keycode carried by KEY_DOWN events.
 */
using UnityEngine;
using System.Collections;

public class TEST : MonoBehaviour {

	public bool challenge = false;
	public bool resetCollection = false;

	/// <summary>
	/// A single event object is created once and refilled with Init on each K press.
	/// </summary>
	private TE_EnemyKilledEvent enemyKilledEvent;
	/// <summary>
	/// A local running total for the V key that is separate from any GameSession score.
	/// </summary>
	private int score = 0;
	public System.Collections.Generic.List<Unlockable> addToUnlocked;


	// Use this for initialization
	void Start () {
		try{
			EventManager.Instance.Ping();		
		}catch(System.Exception e){
			Debug.LogError("Event Manager unreachable: " + e);
		}

		try{
			MedalsManager.Instance.Ping();		
		}catch(System.Exception e){
			Debug.LogError("Medals Manager unreachable: " + e);
		}
		try{
			ChallengesManager.Instance.Ping();	
		}catch(System.Exception e){
			Debug.LogError("Challenges Manager unreachable: " + e);
		}

		CreateEvents();
		MedalsManager.Instance.InitGameSessionMedals();
		// Say is subscribed here, so the Keypad5 event fired in Update is logged through it.
		EventManager.Instance.Listen(EventType.KEY_DOWN, Say);

		if (challenge) {

			C_FinishXLevelsWithoutKill cFinish = new C_FinishXLevelsWithoutKill ();
			cFinish.Config (2);
			ChallengesManager.Instance.AddChallenge (cFinish);

			C_FinishXLevelsWithoutKill cFinish2 = new C_FinishXLevelsWithoutKill ();
			cFinish2.Config (10);
			ChallengesManager.Instance.AddChallenge (cFinish2);

			C_CollectXOrbs cCollect = new C_CollectXOrbs ();
			cCollect.Config (5);

			C_RunXCasesOnWater cWater = new C_RunXCasesOnWater ();
			cWater.Config (3);
			ChallengesManager.Instance.AddChallenge (cWater);
		}

		if (resetCollection) {
			UserCollection.Instance.Reset ();
		}

		// The unlock list may be unassigned, in which case the step is skipped.
		if (addToUnlocked != null) {
			foreach (Unlockable u in addToUnlocked) {
				UserCollection.Instance.AddItemToCollection (u.ItemRealId); 
			}
		}
	}

	void CreateEvents(){
		enemyKilledEvent = new TE_EnemyKilledEvent ();
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Keypad5)) 
		{
			// The keycode entry is what Say reads back; Say logs only events carrying that entry.
			EventManager.Instance.FireEvent(new TrackingEvent( EventType.KEY_DOWN, new Hashtable(){{"keycode", 5}}));
		}

		if (Input.GetKeyDown (KeyCode.Keypad1)) 
		{
			ChallengesManager.Instance.FillChallengeList();
		}
		
		if (Input.GetKeyDown (KeyCode.Keypad7)) 
		{
			Debug.Log ("DBG - Send event Start Level");
			EventManager.Instance.FireEvent(new TE_LevelStartEvent("undefined", 0, SectionType.EASY));
		}

		if (Input.GetKeyDown (KeyCode.Keypad8)) 
		{
			Debug.Log ("DBG - Send event End Level");
			EventManager.Instance.FireEvent(EventType.LEVEL_END);
		}

		if (Input.GetKeyDown (KeyCode.K)) 
		{
			Debug.Log ("DBG - Send event Kill Enemy");
			// Every K press reports the same armored enemy on free cases, so repeated presses send
			// identical kills.
			enemyKilledEvent.Init (EnemyType.ARMORED, CaseType.FREE, CaseType.FREE, false, false);
			EventManager.Instance.FireEvent(enemyKilledEvent);
		}

		if (Input.GetKeyDown (KeyCode.S)) 
		{
			Debug.Log ("Save Challenges");
			ChallengesManager.Instance.SaveAllChallenges ();
		}
		if (Input.GetKeyDown (KeyCode.L)) 
		{
			Debug.Log ("Load Challenges");
			ChallengesManager.Instance.LoadAllChallenges ();
		}

		if (Input.GetKeyDown (KeyCode.V)) 
		{
			
			Debug.Log ("Score 10 pts");
			// After three V presses, the event carries point_scored 10 and new_score 30.
			score += 10;
			EventManager.Instance.FireEvent(EventType.SCORE, new Hashtable () 
				{
					{"point_scored", 10},
					{"new_score", score},
				});
		}
	}

	void Say(TrackingEvent evt)
	{
		if (evt.ContainsData ("keycode")) {
			Debug.Log ("Push Key " + evt.GetData<int> ("keycode"));
		}
	}
}
