/*
 * Debug retry: cancels every LeanTween tween and shows the game-over screen, passing it a reload
 * of the current scene.
 */
using UnityEngine;

public class DEBUG_ButtonRetry : MonoBehaviour {

	public void Action()
	{
		LeanTween.cancelAll ();
		UIGameplayController.Instance.ShowScreen (UiScreenId.GAMEOVER, loadlevel);
	}
	
	protected void loadlevel()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}

}
