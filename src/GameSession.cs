/*
 * Tracks one run's score, money, kills and timing. StartTime and EndTime act as a state machine in
 * which -1 means "not set". StartSession sets the start, EndSession stamps the end, and
 * ResumeSession or UseContinue clear the end to reopen the run. Score and money added through
 * AddScore and AddMoney are accepted only while the run is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSession{

	public int ContinueUsed = 0;
	public int Score = 0;
	public int Money = 0;
	public int MapSectionsCleared = 0;
	public int EnemiesKilled = 0;
	public int ItemsStolen = 0;

	public float StartTime = -1;
	public float EndTime = -1;

	public List<Pickable_Item> StolenItems = new List<Pickable_Item>();

	/// <summary>
	/// With StartTime 10 and EndTime -1, this returns Time.time minus 10; after EndSession at 70,
	/// it returns 60.
	/// </summary>
	public float TotalTime
	{
		get 
		{
			if (IsInProgress)
				return Time.time - StartTime;
			else if (HasEnded)
				return EndTime - StartTime;
			else
				return 0;
		}
	}

	public bool IsInProgress
	{
		// The run counts as not started until a positive StartTime is set, so adds made before
		// StartSession are rejected.
		get { return (StartTime > 0f && EndTime < 0f);}
	}

	public bool HasEnded
	{
		get { return (StartTime > 0f && EndTime > 0f);}
	}


	public void StartSession(){
		// Only the end time, kills, score and money are reset; sections, items and stolen items
		// are not.
		StartTime = Time.time;
		EndTime = -1f;
		EnemiesKilled = 0;
		Score = 0;
		Money = 0;
		StartRecordingSessionEvents();
	}


	public void ResumeSession(){
		// Clearing the end time reopens the session, and TotalTime counts from the original start
		// again.
		EndTime = -1f;
	}

	public void EndSession(){
		EndTime = Time.time;
		if (StartTime > EndTime)
			Debug.LogError ("Session start time > end time. This should never happen.");
	}

	public void AddScore(int n){
		if (IsInProgress) {
			Score += n;
		} 
		else {
			Debug.LogWarning ("Trying to add score to a session not in progress. Aborting.");
		}
	}
	public void AddMoney(int n){
		if (IsInProgress) {
			Money += n;
		} 
		else {
			Debug.LogWarning ("Trying to add score to a session not in progress. Aborting.");
		}
	}

	public void UseContinue(){
		if (IsInProgress) {
			Debug.LogError ("Can't continue a session already in progress. Aborting.");
		} else {
			EndTime = -1;
		}
	}


	void StartRecordingSessionEvents(){
		EventManager.Instance.Listen (EventType.KILL_ENEMY, OnEnemyKilled);
		EventManager.Instance.Listen (EventType.PICKUP_ITEM, OnPickupItem);
	}

	public void OnEnemyKilled(TrackingEvent evt){
		// The cast throws if a KILL_ENEMY event arrives that is not a TE_EnemyKilledEvent.
		TE_EnemyKilledEvent e = (TE_EnemyKilledEvent)evt;
		EnemiesKilled += 1;
	}
		

	public void OnItemStolen(Pickable_Item item){
		StolenItems.Add (item);
		// Unlike AddScore, this adds even when the session is not in progress.
		Score += item.ScoreAddedOnPickup;
		Money += item.MoneyAddedOnPickup;
	}
		

	public void OnPickupItem(TrackingEvent evt){
	}

	public void OnScoreOrbPickedUp(int scoreValue){
		Score += scoreValue; 
	}

	public void OnSectionCleared(TrackingEvent evt){
		SectionType section = evt.GetData<SectionType>("section_type");
	}

	public void OnPlayerDied(EnemyType killedBy)
	{

	}
}
