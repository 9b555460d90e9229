/*
 * Debug shortcuts: Escape opens the quit screen, and L logs how many LeanTween tweens are running.
 */
using UnityEngine;

/// <inheritdoc />
public class DEBUG_KeyboardShortcuts : MonoBehaviour
{
    private bool pressed = false;

	void Start ()
	{
	}

	void Update ()
	{
	    
        if (Input.GetKeyDown(KeyCode.Escape) && !pressed){
            UIGameplayController.Instance.ShowScreen(UiScreenId.QUIT);
            return;
        }
	    if (Input.GetKeyDown(KeyCode.L)) {
	        Debug.Log("CURRENT TWEENS : " + LeanTween.tweensRunning);
	    }
		
	}
	/// <summary>
	/// Reloads the currently loaded scene by name, using the older Application API.
	/// </summary>
	protected void loadlevel()
	{
		Application.LoadLevel( Application.loadedLevelName );
	}

}
