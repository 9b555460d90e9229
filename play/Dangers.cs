using UnityEngine;

/// <summary>
/// The run's dangers: guards with their patrol steps and vision cells (a patrolling guard, an armored
/// guard, a crow, a watchtower, a water guard), hiding places, water, obstacles, a breakable wall and the four
/// traps, in sections of their own drawn with the EASY ones; and the prefabs the game loads by name
/// ("Patrol Step", "Temporary Patrol Step", "Armadillo Step", "Bomb"; World registers "PICKABLES/Orb Score").
/// Each section opens on the player's start case (0, 3) when made World.StartSection.
/// </summary>
public static class Dangers
{
	public const float Up = 0, Right = 90, Down = 180, Left = 270;

	/// <summary>
	/// Job 5: a guard walks from (0, 9) down to (0, 5) and back looking two cases ahead; a water guard patrols the
	/// river at x -3.
	/// </summary>
	public static MapSection Patrol;
	/// <summary>
	/// Job 6: a guard (0, 5) and an armored guard (-1, 4) looking away from the player, a crow (1, 5).
	/// </summary>
	public static MapSection Guards;
	/// <summary>
	/// Job 4: a guard (0, 4) looking away, the case behind it free: a dash up from the start passes it.
	/// </summary>
	public static MapSection Dash;
	/// <summary>
	/// Job 7: a bush (0, 5) in a watchtower's view along row 5 (it hides (-1, 5) too); a river at x -2 from row 4
	/// with a water hiding spot (-2, 6), in the view of a guard at (-4, 6) along row 6.
	/// </summary>
	public static MapSection Hiding;
	/// <summary>
	/// Job 8: burning (0, 4), confusion (0, 5), a low obstacle (0, 6), slow-down (-1, 6), alert (-1, 7), a
	/// breakable wall (-1, 8); a guard patrols the edge x 4.
	/// </summary>
	public static MapSection Traps;

	public static void RegisterPrefabs()
	{
		Step("Patrol Step", false);
		Step("Temporary Patrol Step", true);
		Step("Armadillo Step", true);
		Host.RegisterPrefab("Bomb", Host.Asset(() => new GameObject("Bomb")).AddComponent<Bomb>().gameObject);

		Patrol = World.Section("Dangers Patrol", SectionType.EASY, s => {
			Steps(s, Guard<Enemy>(s, "Patrol Guard", 0, 9, Down, 2), 0, 9, 0, 5);
			Steps(s, Guard<EnemyWater>(s, "Water Guard", -3, 1, Up, 2), -3, 1, -3, 8);
		}, World.Rows("GWGGGGGGG", World.SectionLength));

		Guards = World.Section("Dangers Guards", SectionType.EASY, s => {
			Guard<Enemy>(s, "Guard", 0, 5, Up, 2);
			Guard<EnemyCrow>(s, "Crow", 1, 5, Up, 0).m_EnemyType = EnemyType.CROW;
			Guard<Enemy>(s, "Armored Guard", -1, 4, Up, 2).m_EnemyType = EnemyType.ARMORED;
		}, World.Rows(World.Plain, World.SectionLength));

		Dash = World.Section("Dangers Dash", SectionType.EASY, s => Guard<Enemy>(s, "Dash Guard", 0, 4, Up, 2),
			World.Rows(World.Plain, World.SectionLength));

		Hiding = World.Section("Dangers Hiding", SectionType.EASY, s => {
			Put<HidingPlace>(s, "Bush", 0, 5);
			EnemyWatchtower tower = Guard<EnemyWatchtower>(s, "Watchtower", 3, 5, Left, 4);
			tower.head = tower.m_rotationTargetGO = Kit.Object("Head", tower.m_Body.transform);
			tower.detectionCase = tower.m_FieldOfDetection.FirstRow[0].gameObject;
			Put<HidingPlaceWater>(s, "Reeds", -2, 6);
			Guard<Enemy>(s, "River Guard", -4, 6, Right, 3);
		}, Concat(World.Rows(World.Plain, 4), World.Rows("GGWGGGGGG", 6)));

		Traps = World.Section("Dangers Traps", SectionType.EASY, s => {
			Put<Trap_Burning>(s, "Burning Trap", 0, 4).ScoreDuration = 3;
			Put<Trap_Confusion>(s, "Confusion Trap", 0, 5).ScoreDuration = 3;
			Put<Obstacle_Low>(s, "Low Wall", 0, 6);
			Trap_SlowDown slow = Put<Trap_SlowDown>(s, "Slow-down Trap", -1, 6);
			slow.ScoreDuration = 3;
			slow.m_TrapSoundEffect = Kit.Clip();
			Put<Trap_AlertEnemies>(s, "Alert Trap", -1, 7).m_TrapSoundEffect = Kit.Clip();
			Put<Breakable>(s, "Breakable Wall", -1, 8).ActorType = ActorType.BREAKABLE;
			Steps(s, Guard<Enemy>(s, "Edge Guard", 4, 1, Up, 1), 4, 1, 4, 9);
		}, World.Rows(World.Plain, World.SectionLength));
	}

	/// <summary>
	/// What the dangers need on the player: the effect objects the traps show, the snorkel shown under water.
	/// </summary>
	public static void Build()
	{
		PlayerControl p = World.Player;
		p.m_ConfusedEffectGO = Effect("Confused", p);
		p.m_SlowedDownEffectGO = Effect("Slowed Down", p);
		p.m_BurningEffectGO = Effect("Burning", p);
		p.TubaGO = Effect("Snorkel", p);
	}

	static GameObject Effect(string name, PlayerControl p)
	{
		GameObject go = Kit.Object(name, p.m_Body.transform);
		go.SetActive(false);
		return go;
	}

	static void Step(string name, bool temporary)
	{
		MovablePathStep step = Host.Asset(() => new GameObject(name).AddComponent<MovablePathStep>());
		step.m_ActionsOnStepReached.Add(MovementDirection.WAIT);
		step.ActionDuration = 1;
		step.RemoveStepOnArrivel = temporary;
		Host.RegisterPrefab(name, step.gameObject);
	}

	static T Put<T>(MapSection s, string name, int x, int z) where T : Component
	{
		return World.On(s, new GameObject(name), x, z).AddComponent<T>();
	}

	/// <summary>
	/// An enemy on case (x, z) facing yaw, with a body and a line of sight cells straight ahead.
	/// </summary>
	static T Guard<T>(MapSection s, string name, int x, int z, float yaw, int sight) where T : Enemy
	{
		T e = Put<T>(s, name, x, z);
		e.transform.localEulerAngles = new Vector3(0, yaw, 0);
		e.ActorType = ActorType.ENEMY;
		e.m_Body = Kit.Object("BODY", e.transform);
		if (sight == 0)
			return e;
		e.m_FieldOfDetection = Kit.Add<DetectionField>("Field Of Detection", e.transform);
		DetectionFieldCase previous = null;
		for (int i = 1; i <= sight; i++)
		{
			DetectionFieldCase cell = Kit.Add<DetectionFieldCase>("Sight " + i, e.m_FieldOfDetection.transform);
			cell.transform.localPosition = new Vector3(0, 0, i * GridElement.CaseScale.z);
			if (previous == null)
				e.m_FieldOfDetection.FirstRow.Add(cell);
			else
				previous.m_DetectionChildren.Add(cell);
			previous = cell;
		}
		return e;
	}

	/// <summary>
	/// The enemy's patrol: steps on the cases (x, z) given in pairs, walked there and back.
	/// </summary>
	static void Steps(MapSection s, Enemy e, params int[] cases)
	{
		for (int i = 0; i < cases.Length; i += 2)
			e.PatrolSteps.Add(Put<MovablePathStep>(s, "Patrol Step", cases[i], cases[i + 1]));
	}

	static string[] Concat(string[] a, string[] b)
	{
		string[] rows = new string[a.Length + b.Length];
		a.CopyTo(rows, 0);
		b.CopyTo(rows, a.Length);
		return rows;
	}
}
