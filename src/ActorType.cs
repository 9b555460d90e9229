/// <summary>
/// Which kind of actor an Interactable is, deciding what happens when another one moves into it.
/// </summary>
public enum ActorType
{
	PLAYER,
	ENEMY,
	BREAKABLE
}
