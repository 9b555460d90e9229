/*
 * Tests for the UI back stack, the power-up slot, the bomb's blast radius and breakable walls.
 * Most tests start a run through StartRun, drive it with scripted swipes, clicks and waits via Do,
 * then assert on singletons and scene objects. The back-stack test builds its own UI controller
 * and panels instead and advances time with Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5: the rules the screens, the power-up slot, the bomb and the breakable walls carry.
/// </summary>
public class ScreenRulesTests : GameTest
{
	/// <summary>
	/// An endless run started from the main menu on the given first section, then World's plain ones; the player on its case (0, 3).
	/// </summary>
	void StartRun(System.Func<MapSection> first)
	{
		// The section settings and the start section are set before Launch, so the run begins with
		// them.
		ReturningPlayer();
		PlainSectionsOnly();
		if (first != null)
			World.StartSection = first();
		Launch();
		Do("wait 2", "click Play", "wait 1");
	}

	[Fact]
	public void TheBackStackReturnsTwoScreensAndCallbacksWaitForTheSlide()
	{
		UIGameplayController ui = new GameObject("UI").AddComponent<UIGameplayController>();
		int[] ids = { UiScreenId.MAIN_MENU, UiScreenId.IN_GAME, UiScreenId.CHARACTER_SELECT, UiScreenId.PARCHMENT };
		Panel[] panels = ids.Select(id => Kit.Screen<Panel>(ui, id, "Screen " + id)).ToArray();
		Host.Frame();
		int shown = 0;

		ui.ShowScreen(UiScreenId.IN_GAME);
		ui.ShowScreen(UiScreenId.CHARACTER_SELECT);
		// The callback is held until the slide ends, so shown stays 0 until 0.5 s have run.
		ui.ShowScreen(UiScreenId.PARCHMENT, () => shown++);
		Assert.Equal(0, shown);
		Host.Run(0.5f);
		Assert.Equal(1, shown);

		// Popping two screens from the stack MAIN_MENU, IN_GAME, CHARACTER_SELECT (with PARCHMENT
		// shown) leaves IN_GAME shown, MAIN_MENU stacked and only IN_GAME's panel active.
		ui.ShowPreviousScreen(2);
		Host.Run(0.5f);
		Assert.Equal(UiScreenId.IN_GAME, ui.CurrentlyDisplayedScreen);
		Assert.Equal(new[] { UiScreenId.MAIN_MENU }, ui.LastDisplayedScreens);
		Assert.Equal(new[] { false, true, false, false }, panels.Select(p => p.gameObject.activeSelf));
		Assert.False(ui.BlockMobileControls);

		// Mobile controls are blocked only while the slide runs, and the callback fires once the
		// slide ends.
		ui.ShowPreviousScreen(() => shown++);
		Assert.True(ui.BlockMobileControls);
		Assert.Equal(1, shown);
		Host.Run(0.5f);
		Assert.Equal(2, shown);
		Assert.Equal(UiScreenId.MAIN_MENU, ui.CurrentlyDisplayedScreen);
		Assert.True(panels[0].gameObject.activeSelf && !panels[1].gameObject.activeSelf);
	}

	[Fact]
	public void TheSlotKeepsAPowerUpThatIsNotReadyAndIsEmptiedByAUse()
	{
		StartRun(null);
		Do("swipe down", "wait 1", "swipe right", "wait 1", "swipe right", "wait 1");
		int used = 0;
		EventManager.Instance.Listen(EventType.USE_POWER_UP, e => used++);

		// A freshly made clone is not ready, so the click keeps it in the slot and sends no
		// USE_POWER_UP.
		PU_Clone clone = new GameObject("Clone").AddComponent<PU_Clone>();
		PowerUpManager.Instance.StorePowerUp(clone);
		Do("wait 0.5", "click Button_PowerUp");
		Assert.Same(clone, PowerUpManager.Instance.AvailablePowerUp);
		Assert.Equal(0, used);

		// Storing a speed power-up replaces the clone, and using it empties the slot.
		PowerUpManager.Instance.StorePowerUp(new GameObject("Speed").AddComponent<PU_Speed>());
		Do("wait 0.5", "click Button_PowerUp");
		Assert.Null(PowerUpManager.Instance.AvailablePowerUp);
		Assert.Equal(1, used);
	}

	[Fact]
	public void ABombKillsTheGuardsWithinItsRadiusOnly()
	{
		StartRun(() => Dangers.Guards);
		Bomb bomb = ((GameObject)Object.Instantiate(Resources.Load("Bomb"), World.Player.transform.position, Quaternion.identity)).GetComponent<Bomb>();
		// Crows are left out, so only guards are measured.
		Enemy[] guards = Object.FindObjectsOfType<Enemy>().Where(e => e.m_EnemyType != EnemyType.CROW).ToArray();
		bomb.BlastRadius = guards.Min(e => e.DistanceFromGridCase(bomb.CurrentGridCase));
		bool[] within = guards.Select(e => e.DistanceFromGridCase(bomb.CurrentGridCase) <= bomb.BlastRadius).ToArray();
		bomb.Detonate();

		Assert.Equal(within, guards.Select(e => e.CurrentState == EnemyState.DEAD));
		Assert.Contains(false, within);
	}

	[Fact]
	public void ABrokenWallFreesItsCase()
	{
		StartRun(() => Dangers.Traps);
		// From (0, 3), two left swipes and five up swipes reach (-2, 8), next to the wall on (-1,
		// 8).
		Do("swipe left", "wait 1", "swipe left", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1", "swipe up", "wait 1");
		Assert.Equal(CaseType.BREAKABLE, MapManager.Instance.GetCaseType(-1, 0, 8));

		Do("swipe right", "wait 1");
		Assert.Equal(new Vector3(-1, 0, 8), World.Player.CurrentGridCase);
		Assert.Equal(CaseType.FREE, MapManager.Instance.GetCaseType(-1, 0, 8));
		Assert.Null(GameObject.Find("Breakable Wall"));
	}
}
