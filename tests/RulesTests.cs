/*
 * Checks the rules of challenges, events, money, the item collection and mission results by making
 * the managers directly instead of through scenes. Most tests save, call Restart to reread the
 * same data folder, and compare what comes back. StartChallenges runs one host frame so the new
 * manager wakes and starts, and PlayALittle fires one event of each kind the challenges count.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4: the rules the challenges, the user collection and the mission results carry, each
/// checked across a new launch on the same data folder.
/// </summary>
public class RulesTests : GameTest
{
	/// <summary>
	/// A ChallengesManager wakes and starts as in a scene: it loads chlngs.sec, drops expired
	/// challenges, fills the empty slots and saves.
	/// </summary>
	static ChallengesManager StartChallenges()
	{
		ChallengesManager manager = new GameObject("Challenges").AddComponent<ChallengesManager>();
		// One frame runs Awake and Start, which load, replace and save the challenges. Without it
		// ChallengesAreReady is false.
		Host.Frame();
		Assert.True(manager.ChallengesAreReady);
		return manager;
	}

	/// <summary>
	/// One event of each kind the drawn challenges count, so whichever were drawn progress.
	/// </summary>
	static void PlayALittle()
	{
		foreach (EventType type in new[] { EventType.PICKUP_CHEST, EventType.KILL_ENEMY, EventType.UNDERWATER, EventType.DASH, EventType.PICKUP_ITEM, EventType.LEVEL_START })
			EventManager.Instance.FireEvent(type);
		EventManager.Instance.FireEvent(new TE_PlayerMovesEvent(Vector3.forward, CaseType.WATER));
		EventManager.Instance.FireEvent(EventType.SCORE, new Hashtable() { { "point_scored", 20 } });
	}

	[Fact]
	public void SavedChallengesComeBackWithTypeProgressAndDatesAndKeepCounting()
	{
		ChallengesManager manager = StartChallenges();
		PlayALittle();
		manager.SaveAllChallenges();
		Challenge saved = manager.Weekly;
		// The weekly challenge has moved but is not finished, so a later rise in its progress can
		// be seen.
		Assert.InRange(saved.GetProgression(), 0.001f, 0.99f);

		Restart();
		Challenge loaded = StartChallenges().Weekly;

		Assert.Equal(saved.type, loaded.type);
		Assert.Equal(saved.GetProgression(), loaded.GetProgression());
		Assert.Equal(saved.ExpirationDate, loaded.ExpirationDate);
		Assert.Equal(saved.reward.money, loaded.reward.money);
		PlayALittle();
		// Progress keeps counting from the restored value.
		Assert.True(loaded.GetProgression() > saved.GetProgression());
	}

	[Fact]
	public void AListenerMayForgetFireAndListenDuringADispatch()
	{
		EventManager events = EventManager.Instance;
		int later = 0, added = 0;
		EventAction first = null;
		// Trace: on the first SCORE, first forgets itself, fires MONEY and adds a new listener,
		// and later still runs (later 1). The new listener does not run during that dispatch. On
		// the second SCORE only later (2) and the new listener (added 1) run.
		first = e => {
			events.Forget(EventType.SCORE, first);
			events.FireEvent(EventType.MONEY);
			events.Listen(EventType.SCORE, x => added++);
		};
		events.Listen(EventType.SCORE, first);
		events.Listen(EventType.SCORE, e => later++);
		events.FireEvent(EventType.SCORE);
		events.FireEvent(EventType.SCORE);
		Assert.Equal(2, later);
		Assert.Equal(1, added);
	}

	[Fact]
	public void MoneyIsRefusedWhenShort()
	{
		UserCollection.Init();
		UserCollection.Instance.AddMoney(100);
		int moneyEvents = 0;
		EventManager.Instance.Listen(EventType.MONEY, e => moneyEvents++);

		// Asking for 101 out of 100 fails with no change to the money and no MONEY event. Exactly
		// 100 succeeds and leaves 0.
		Assert.False(UserCollection.Instance.RemoveMoney(101, "test"));
		Assert.Equal(100, UserCollection.Instance.CurrentMoney);
		Assert.Equal(0, moneyEvents);
		Assert.True(UserCollection.Instance.RemoveMoney(100, "test"));
		Assert.Equal(0, UserCollection.Instance.CurrentMoney);
	}

	[Fact]
	public void ItemsCodesAndMoneyPersistAcrossLaunchesWhateverTheCase()
	{
		new GameObject("Data").AddComponent<DataManager>();
		UserCollection.Instance.AddMoney(250);
		UserCollection.Instance.AddItemToCollection("Costume_Ninja_Red");
		UserCollection.Instance.CodeHasBeenUsed("SUMMER17");

		Restart();
		new GameObject("Data").AddComponent<DataManager>();

		Assert.Equal(250, UserCollection.Instance.CurrentMoney);
		// The names are saved and looked up in a different letter case, so lookups ignore case.
		// Other names stay locked or unused.
		Assert.True(UserCollection.Instance.IsItemUnlocked("costume_ninja_red"));
		Assert.False(UserCollection.Instance.IsItemUnlocked("costume_ninja_blue"));
		Assert.True(UserCollection.Instance.HasCodeBeenUsed("summer17"));
		Assert.False(UserCollection.Instance.HasCodeBeenUsed("winter17"));
	}

	[Fact]
	public void AMissionResultKeepsTheBestTimeAndEveryMedalWon()
	{
		Mission mission = new GameObject("Mission").AddComponent<Mission>();
		mission.MissionUniqueID = "m_1_3";
		mission.TimeForPerfect = 60f;
		// The first result has the better time (50) but no No Kill medal. The second is slower but
		// has it. The saved result keeps the best of each.
		mission.SaveScore(new MissionResult("m_1_3") { Completed = true, CompletedNoKill = false, CompletionTime = 50f });
		mission.SaveScore(new MissionResult("m_1_3") { Completed = true, CompletedNoKill = true, CompletionTime = 80f });

		Restart();
		mission = new GameObject("Mission").AddComponent<Mission>();
		mission.MissionUniqueID = "m_1_3";
		mission.TimeForPerfect = 60f;
		UserCollection.Init();

		Assert.Equal(50f, mission.Result.CompletionTime);
		Assert.True(mission.CompletedNoKill);
		// Three keys: Completed, No Kill, and Perfect Time, since 50 is under the 60 needed for
		// perfect.
		Assert.Equal(3, mission.KeysEarned);
		Assert.Equal(3, UserCollection.Instance.CurrentKeys);
	}
}
