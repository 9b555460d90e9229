/// <summary>
/// Game event ids dispatched by EventManager. Declared in the global namespace so it takes
/// precedence over UnityEngine.EventType in every file that imports UnityEngine.
/// </summary>
public enum EventType
{
	UNDEFINED,
	LEVEL_START,
	LEVEL_END,
	KILL_ENEMY,
	MOVE,
	DASH,
	UNDERWATER,
	BREAK,
	BIRD_FRIGHTENED,
	PICKUP_ITEM,
	PICKUP_CHEST,
	PICKUP_POWERUP,
	USE_POWER_UP,
	BUY_POWER_UP,
	TELEPORT,
	SCORE,
	MONEY,
	MISSION_SUCESS,
	DETECTED,
	PAUSE_GAME,
	RESUME_GAME,
	CHALLENGES_LOADED,
	CHALLENGES_READY,
	STORE_READY,
	KEY_DOWN
}
