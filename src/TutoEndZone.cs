using UnityEngine;

/// <summary>
/// Ends the tutorial when the player enters; the 500 reward is paid only the first time.
/// </summary>
public class TutoEndZone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // State of Tutorial set to false
        if (other.CompareTag("Player"))
        {
            GameConstants.InTutorial = false;
            // "TutoDone" defaults to -1, so any value other than 1 counts as not yet rewarded.
            if(PlayerPrefs.GetInt("TutoDone",-1) != 1)
                UserCollection.Instance.AddMoney(500);
            PlayerPrefs.SetInt("TutoDone", 1);
            // The loading screen is shown after a 0.5 second delay before the gameplay scene loads.
            Invoke("loadNextLevel", 0.5f);

            // Logging the event to google analytics & Unity Analytics 
            if (GoogleAnalyticsV3.instance != null)
            {
                GoogleAnalyticsV3.instance.LogEvent("Tuto", "Finished Tuto", string.Empty, 1);
            }
            UnityEngine.Analytics.Analytics.CustomEvent("Finished Tuto", new System.Collections.Generic.Dictionary<string, object>());
        }
    }
    // Show the next level indicator screen before loading the next level
    public void loadNextLevel()
    {
        UIGameplayController.Instance.ShowScreen(UiScreenId.LOADING, loadlevel);
    }
    protected void loadlevel()
    {
        // Loads the gameplay scene by name; it must be in the build settings.
        Application.LoadLevel("Gameplay_Seamless");
    }
}
