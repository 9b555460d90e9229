using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 2, 3 and 9: the endless map, moves on the grid, pickups; and the map rules they rest on.
/// </summary>
public class WorldTests : GameTest
{
	int m_Events;

	/// <summary>
	/// A returning player's launch, then Play on the main menu.
	/// </summary>
	string StartRun(System.Action settings = null)
	{
		ReturningPlayer();
		if (settings != null)
			settings(); // game constants, after Restart put them back
		Launch();
		return Do("wait 1", "click Play", "wait 1");
	}

	void Count(EventType type)
	{
		EventManager.Instance.Listen(type, e => m_Events++);
	}

	static string[] Sections()
	{
		return MapManager.Instance.EntireMap.Select(s => s.name.Replace("(Clone)", "")).ToArray();
	}

	[Fact]
	public void Job2_SectionsSpawnAheadAndTheThemeFollowsTheDifficulty()
	{
		StartRun(() => { PlainSectionsOnly(); GameConstants.SectionCountEASY = 1; GameConstants.ShopPercentage = 0; });
		Assert.Equal(6, Sections().Length); // the Start Section and five spawned
		Assert.Equal("Transition to MEDIUM", Sections()[2]);
		Assert.All(MapManager.Instance.EntireMap.Skip(2), s => Assert.Equal(SectionType.MEDIUM, s.m_SectionType));
		Do("wait 3");
		Assert.Equal(10, Sections().Length); // spawned while the player is within 90 cases of the end
		for (int i = 0; i < 18; i++)
			Do("swipe up", "wait 0.4");
		Assert.Equal(21, (int)PlayerControl.CachedGridCase.z);
		Assert.Equal(12, Sections().Length);
		Assert.True(ThemeManager.Instance.m_Suns[1].intensity > 0); // the night sun rises in the transition
	}

	[Fact]
	public void Job3_SwipesMoveOneCaseBumpAndScoreRowsGained()
	{
		StartRun();
		Count(EventType.MOVE);
		Do("swipe right", "wait 1");
		Assert.Equal(new Vector3(1, 0, 3), PlayerControl.CachedGridCase);
		Do("swipe right", "wait 1"); // the tall block on (2, 3): a bump, no move
		Assert.Equal(new Vector3(9, 0, 27), PlayerControl.Instance.transform.position);
		string look = Do("swipe up", "wait 1", "swipe up", "wait 1", "swipe left", "wait 1", "look");
		Assert.Equal(new Vector3(0, 0, 5), PlayerControl.CachedGridCase);
		Assert.Equal(4, m_Events);
		Assert.Contains("screen: 1\n", look);
		Assert.Contains("Score: 2\n", look);
		look = Do("swipe down", "wait 1", "dash up", "wait 1", "look"); // from row 4 to row 6: one row gained
		Assert.Equal(new Vector3(0, 0, 6), PlayerControl.CachedGridCase);
		Assert.Contains("Score: 3\n", look);
	}

	[Fact]
	public void Job9_OrbsAddScoreAndChestsPayMoney()
	{
		StartRun(() => GameConstants.ChestApparitionPercentage = 100);
		Count(EventType.PICKUP_ITEM);
		Count(EventType.PICKUP_CHEST);
		int money = UserCollection.Instance.CurrentMoney;
		string look = Do("swipe left", "wait 1", "swipe left", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1", "swipe up", "wait 2", "look");
		Assert.Contains("Score: 103\n", look); // rows 4, 5, 6 and the orb on (-2, 6)
		Assert.Equal(1, m_Events);
		look = Do("swipe up", "wait 1", "swipe up", "wait 3", "look");
		Assert.Equal(2, m_Events);
		Assert.Equal(money + 5, UserCollection.Instance.CurrentMoney); // an EASY chest
		Assert.Contains("Money: " + (money + 5) + "\n", look);
	}

	[Fact]
	public void ASecondCamouflageCountsItsMovesOnce()
	{
		StartRun();
		for (int i = 0; i < 2; i++)
		{
			PU_Camo camo = new GameObject("Camo").AddComponent<PU_Camo>(); // as the shop makes one
			camo.Duration = 3;
			PowerUpManager.Instance.StorePowerUp(camo);
			Do("wait 1", "click Button_PowerUp", "wait 1", "swipe up", "wait 1");
		}
		Do("swipe up", "wait 1");
		Assert.True(World.Player.m_EnemyCostumeGO.activeSelf); // two moves of the second's three
		Do("swipe up", "wait 1");
		Assert.False(World.Player.m_EnemyCostumeGO.activeSelf);
	}

	[Fact]
	public void AGridElementSnapsAndFacesByTheNearestCaseAndQuadrant()
	{
		GridElement e = new GameObject("Element").AddComponent<GridElement>();
		e.transform.position = new Vector3(17.9f, 0, 0);
		e.transform.eulerAngles = new Vector3(0, 350, 0);
		Assert.Equal(e.CurrentGridCase * GridElement.CaseScale.x, e.SnappedRealWorldPosition); // case 2: x 18
		Assert.Equal(MovementDirection.LOOK_UP, e.GetCurrentOrientation());
	}

	[Fact]
	public void ChestPaysByTheDifficultyOfItsSection()
	{
		StartRun(() => { GameConstants.SectionCountEASY = 1; GameConstants.ChestApparitionPercentage = 100; });
		Pickable_Chest chest = MapManager.Instance.EntireMap[2].GetComponentInChildren<Pickable_Chest>();
		Assert.Equal(10, chest.OrbsInChest); // in "Transition to MEDIUM"
	}

	[Fact]
	public void ANewRunGetsItsShopsAgain()
	{
		StartRun(() => GameConstants.ShopPercentage = 100);
		Do("wait 3");
		Assert.Contains("Shop EASY", Sections());
		Application.LoadLevel("Gameplay_Seamless"); // a new run in the same session, as the retry does
		Do("wait 1", "click Play", "wait 4");
		Assert.Contains("Shop EASY", Sections());
	}

	[Fact]
	public void ACaseJustOutsideTheSectionIsLeftOutOfItsMap()
	{
		MapSection s = World.Section("Edge Rock", SectionType.EASY, sec => {
			World.On(sec, new GameObject("Rock"), 0, World.SectionLength).AddComponent<Obstacle>();
			World.On(sec, new GameObject("Rock Before"), 0, -1).AddComponent<Obstacle>();
			World.On(sec, new GameObject("Wall"), 1, World.SectionLength).AddComponent<Breakable>();
			World.On(sec, new GameObject("Wall Before"), 1, -1).AddComponent<Breakable>();
		}, World.Rows(World.Plain, World.SectionLength));
		Assert.All(s.m_CachedStaticObstacle, c => Assert.Equal(CaseType.FREE, c));
	}
}
