/*
 * Each test starts an endless run on one danger section, then drives the player with swipe, dash
 * and key commands and checks grid positions, enemy states, detection and game over. Begin
 * subscribes the tracked event types only after Play, so the shared heard list records the run's
 * events in firing order. Guard looks enemies up by name near the start of the track, and Player
 * reads the player's grid case. SpecialCase adds an extra sight case to an enemy's field so a test
 * can see whether that field is shown or hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4-8: an endless run opening on one of the dangers' sections (World.StartSection), the player on (0, 3).
/// </summary>
public class DangersTests : GameTest
{
	/// <summary>
	/// The tests index into this list (heard[0], heard[1]), so the order of firing matters. xUnit
	/// builds a new instance for each test, so the list starts empty every time.
	/// </summary>
	readonly List<TrackingEvent> heard = new List<TrackingEvent>();

	/// <summary>
	/// The section factory runs only after ReturningPlayer's Restart has put the game's static
	/// fields back to their first values, so a static value set before that point would be undone.
	/// StartSection must be set before Launch loads the scene.
	/// </summary>
	void Begin(Func<MapSection> section, params EventType[] listen)
	{
		ReturningPlayer();
		World.StartSection = section();
		Launch();
		// The two seconds let the entry scene route to the endless scene. Listening only after
		// Play and the next second keeps events from loading and run start out of heard.
		Do("wait 2", "click Play", "wait 1");
		foreach (EventType type in listen)
			EventManager.Instance.Listen(type, heard.Add);
	}

	/// <summary>
	/// The tests compare this with whole-number vectors (x column, z row, y 0), so it is the grid
	/// cell and not the world position.
	/// </summary>
	static Vector3 Player { get { return PlayerControl.Instance.CurrentGridCase; } }

	static Enemy Guard(string name)
	{
		// The z < 90 filter keeps a same-named enemy farther along the generated track from being
		// picked. First throws if no enemy matches, which fails the test at this point.
		return UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.name == name && e.transform.position.z < 90);
	}

	[Fact]
	public void DashKillsTheGuardOnTheWay()
	{
		// From (0, 3), one dash up covers two cases and ends on (0, 5), killing the guard it
		// passes.
		Begin(() => Dangers.Dash, EventType.DASH, EventType.KILL_ENEMY);
		Do("dash up", "wait 2");
		Assert.Equal(new Vector3(0, 0, 5), Player);
		Assert.Equal(EnemyState.DEAD, Guard("Dash Guard").CurrentState);
		Assert.Equal(EventType.DASH, heard[0].type);
		// The cast throws unless the second event is the kill event, so this also checks that the
		// dash is heard before the kill.
		Assert.True(((TE_EnemyKilledEvent)heard[1]).GetDashingStatus());
	}

	[Fact]
	public void PatrollingGuardCatchesThePlayer()
	{
		// The player never moves here. Within three seconds the guard patrols to (0, 5) and
		// catches the player there.
		Begin(() => Dangers.Patrol, EventType.DETECTED, EventType.UNDERWATER);
		Assert.False(GameManager.Instance.GameIsOver);
		string shown = Do("wait 3", "look");
		Assert.Equal(new Vector3(0, 0, 5), Guard("Patrol Guard").CurrentGridCase);
		Assert.True(FXManager.Instance.cage.activeSelf);
		Assert.True(GameManager.Instance.GameIsOver);
		Assert.Equal(EventType.DETECTED, heard[0].type);
		Assert.DoesNotContain(heard, e => e.type == EventType.UNDERWATER); // the water guard's dives are not the player's
		// Screen 2 is the screen the game-over tests in RunEndTests also reach.
		Assert.Contains("screen: 2\n", shown);
	}

	/// <summary>
	/// A special sight case on the enemy's field, (x, z) cases from it, standing in for the case affected.
	/// </summary>
	static DetectionFieldSpecialCase SpecialCase(Enemy e, int x, int z, DetectionFieldCase affected)
	{
		// The local position is scaled by the case size, so x and z count whole cases from the
		// enemy. SetRoot and the SpecialCases entry tie the special case to the field, so the
		// field shows or hides it along with its own cases.
		DetectionFieldSpecialCase special = Kit.Add<DetectionFieldSpecialCase>("Special", e.m_FieldOfDetection.transform);
		special.transform.localPosition = new Vector3(x, 0, z) * GridElement.CaseScale.x;
		special.m_AffectedCase = affected;
		special.SetRoot(e.m_FieldOfDetection);
		e.m_FieldOfDetection.SpecialCases.Add(special);
		return special;
	}

	[Fact]
	public void MovingOntoAGuardKillsItButNotACrow()
	{
		Begin(() => Dangers.Guards, EventType.KILL_ENEMY);
		// The special case sits one case right and one case ahead of the guard, and stands in for
		// the first case of the first row.
		DetectionFieldSpecialCase special = SpecialCase(Guard("Guard"), 1, 1, Guard("Guard").m_FieldOfDetection.FirstRow[0]);
		Do("swipe up", "wait 1");
		// After one move the guard is still alive, so its field and the special case are still
		// shown.
		Assert.True(special.gameObject.activeSelf);
		Do("swipe up", "wait 2");
		Assert.False(special.gameObject.activeSelf); // the dead guard's field hides its special case too
		Assert.Equal(new Vector3(0, 0, 5), Player);
		Assert.Equal(EnemyState.DEAD, Guard("Guard").CurrentState);
		Assert.Equal(1, GameManager.Instance.CurrentSession.EnemiesKilled);
		// Exactly one KILL_ENEMY event means the second swipe up killed the guard once, and the
		// failed crow attack below fires nothing.
		Assert.Single(heard);
		// Swiping right toward the crow is refused: the error is printed, the player stays on (0,
		// 5), the crow stays NORMAL and the run goes on.
		Assert.Contains("Error: Crows can't be killed\n", Do("swipe right", "wait 1"));
		Assert.Equal(new Vector3(0, 0, 5), Player);
		Assert.Equal(EnemyState.NORMAL, Guard("Crow").CurrentState);
		Assert.False(GameManager.Instance.GameIsOver);
	}

	[Fact]
	public void BushAndWaterHideThePlayer()
	{
		Begin(() => Dangers.Hiding, EventType.UNDERWATER);
		// Up, up and left from (0, 3) lead to (-1, 5).
		Do("swipe up", "wait 1", "swipe up", "wait 1", "swipe left", "wait 1");
		Assert.Equal(new Vector3(-1, 0, 5), Player);
		// Left to (-2, 5), then up into the water on (-2, 6), where the player counts as hidden
		// and UNDERWATER is heard.
		Do("swipe left", "wait 2", "swipe up", "wait 2");
		Assert.Equal(new Vector3(-2, 0, 6), Player);
		Assert.Equal(MovableState.HIDDEN, PlayerControl.Instance.WaterState);
		Assert.NotEmpty(heard);
		Assert.False(GameManager.Instance.GameIsOver);
		// One step right, to (-1, 6) and out of the water, ends the run.
		Do("swipe right", "wait 2");
		Assert.True(GameManager.Instance.GameIsOver);
	}

	[Fact]
	public void TrapsStartOnEntryAndEndAfterTheirMoves()
	{
		Begin(() => Dangers.Traps);
		PlayerControl p = PlayerControl.Instance;
		// The first move up already sets the player burning.
		Do("swipe up", "wait 1");
		Assert.True(p.IsBurning);
		Do("swipe up", "wait 1", "swipe up", "wait 1", "swipe right", "wait 1");
		Assert.Equal(new Vector3(-1, 0, 5), Player); // the low wall bumped, confusion turned right into left
		Do("swipe up", "wait 2");
		Assert.False(p.IsBurning);
		Assert.True(p.IsSlowedDown);
		Do("swipe up", "wait 2");
		Assert.False(p.IsConfused);
		// The edge guard's speed drops to 0.7 (compared to three decimals) while the alert is on.
		// AnAlertEndsWithItsRun checks that it returns to 1.
		Assert.Equal(0.7f, Guard("Edge Guard").MovementMultiplier, 3);
		Do("swipe up", "wait 2");
		// The case at (-1, 8) reads as FREE, and the next line shows the player standing on it.
		Assert.Equal(CaseType.FREE, MapManager.Instance.GetCaseType(-1, 0, 8));
		Assert.Equal(new Vector3(-1, 0, 8), Player);
		Do("swipe up", "wait 2");
		Assert.False(p.IsSlowedDown);
		// Twelve moves that end where they started. The alert is still on after them and off after
		// one more move, so it lasts a number of moves, not until the player leaves a place.
		for (int i = 0; i < 6; i++)
			Do("swipe left", "wait 1", "swipe right", "wait 1");
		Assert.True(Enemy.OnAlert);
		Do("swipe left", "wait 1");
		Assert.False(Enemy.OnAlert);
	}

	[Fact]
	public void AnAlertEndsWithItsRun()
	{
		Begin(() => Dangers.Traps);
		// Six moves, the same as in the test above, bring the alert on.
		Do("swipe up", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1", "swipe right", "wait 1", "swipe up", "wait 2", "swipe up", "wait 2");
		Assert.True(Enemy.OnAlert);
		PlayerControl.Instance.Detected();
		// Declining the continue offer, retrying and pressing Play start a new run. Enemy.OnAlert
		// is static, so it is reset by that new run and not by the cleared scene.
		Do("wait 1", "click Button_NoThanks", "wait 2", "click Button_Retry", "wait 2", "click Play", "wait 1");
		Assert.False(Enemy.OnAlert);
		Assert.Equal(1f, Guard("Edge Guard").MovementMultiplier, 3);
	}

	[Fact]
	public void ArmoredGuardRefusesTurnsAndCatches()
	{
		Begin(() => Dangers.Guards);
		// The turn left toward the armored guard is refused with "NO.": the player stays on (0,
		// 4), the guard is unharmed, and the guard catches the player.
		Assert.Contains("Error: NO.\n", Do("swipe up", "wait 1", "swipe left", "wait 2"));
		Assert.Equal(new Vector3(0, 0, 4), Player);
		Assert.Equal(EnemyState.NORMAL, Guard("Armored Guard").CurrentState);
		Assert.True(GameManager.Instance.GameIsOver);
	}

	[Fact]
	public void KilledGuardDropsAnOrbAtTheDropChance()
	{
		Begin(() => Dangers.Guards);
		// Set after Begin, so Restart's reset of the statics does not undo it. The next test's
		// Restart puts the first value back.
		GameConstants.OrbOnKillPercentage = 100;
		Assert.Contains("Score: 102\n", Do("swipe up", "wait 1", "swipe up", "wait 3", "look"));
	}

	[Fact]
	public void SightFollowsTheFacingAndStopsAtABush()
	{
		Begin(() => Dangers.Hiding);
		Enemy tower = Guard("Watchtower");
		DetectionFieldSpecialCase special = SpecialCase(tower, 0, 3, tower.m_FieldOfDetection.FirstRow[0]);
		// 340 degrees is 20 degrees off up, and the field snaps to the nearest of its
		// orientations, Vector2.up, on the next move.
		tower.transform.eulerAngles = new Vector3(0, 340, 0); // nearly up
		Do("swipe right", "wait 1");
		Assert.Equal(Vector2.up, tower.m_FieldOfDetection.CurrentOrientation);
		Assert.True(special.gameObject.activeSelf); // on (3, 8)
		// 270 degrees faces left, which puts the special case on the bush, where the sight stops.
		tower.transform.eulerAngles = new Vector3(0, 270, 0);
		Do("swipe left", "wait 1");
		Assert.False(special.gameObject.activeSelf); // on the bush (0, 5)
		Assert.False(GameManager.Instance.GameIsOver);
	}

	[Fact]
	public void GuardsHearASoundAndWalkToIt()
	{
		Begin(() => Dangers.Patrol);
		Enemy guard = Guard("Patrol Guard");
		Do("swipe right", "wait 1", "swipe right", "wait 1.25"); // the player on (2, 3), the sound (Shift + Left + L) on (1, 3)
		Assert.Contains("Patrol Guard I HEARD THAT!", Do("key LeftShift LeftArrow L"));
		Assert.Equal(EnemyState.SUSPICIOUS, guard.CurrentState);
		// Within 3.25 seconds the suspicious guard walks to the case of the sound.
		Do("wait 3.25");
		Assert.Equal(new Vector3(1, 0, 3), guard.CurrentGridCase);
		Do("wait 0.5", "key LeftShift LeftArrow L", "wait 3.5");
		Assert.Equal(new Vector3(0, 0, 5), guard.CurrentGridCase); // a second sound while it waits there: back at its pace
		Assert.False(GameManager.Instance.GameIsOver);
		// DEBUG Retry loads a fresh run. The player is walked to (2, 3) again so the same key
		// press makes a sound on the same case.
		Do("click DEBUG Retry", "wait 2", "click Play", "wait 1", "swipe right", "wait 1", "swipe right", "wait 1");
		Assert.Contains("Patrol Guard I HEARD THAT!", Do("key LeftShift LeftArrow L")); // the guards of the run before no longer listen
	}
}
