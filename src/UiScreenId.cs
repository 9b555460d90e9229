/// <summary>
/// Screen ids given to UIGameplayController.ShowScreen; each is the index of the screen's panel in
/// UIGameplayController.Screens. 3 is free.
/// </summary>
public static class UiScreenId
{
	/// <summary>
	/// The screen a scene opens on.
	/// </summary>
	public const int MAIN_MENU = 0;
	/// <summary>
	/// The in-run HUD, the only screen on which the player can be moved.
	/// </summary>
	public const int IN_GAME = 1;
	public const int GAMEOVER = 2;
	public const int MISSION_SELECT_MENU = 4;
	public const int PSM_MISSION_COMPLETED = 5;
	public const int CHARACTER_SELECT = 6;
	/// <summary>
	/// The lottery: a parchment is bought and broken open for a reward.
	/// </summary>
	public const int PARCHMENT = 7;
	public const int SPECIALOFFER_POWERUP = 8;
	public const int TUTO_GAMEOVER = 9;
	public const int PAUSE = 10;
	public const int BUY_ORBS = 11;
	/// <summary>
	/// Curtain shown before a level is loaded.
	/// </summary>
	public const int LOADING = 12;
	public const int SPECIALOFFER_TELEPORT = 13;
	public const int CONTINUE = 14;
	/// <summary>
	/// The "rate this game" screen.
	/// </summary>
	public const int PARCHMENT_AFTER_RATING_CONFIRMED = 15;
	public const int QUIT = 16;
}
