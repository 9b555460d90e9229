/*
 * Handles the rate-this-game prompt. A star vote records that the player rated and sends them to
 * email feedback or the store page, depending on a threshold. Every choice returns to the previous
 * screen only when the post-rating parchment screen is showing.
 */
using UnityEngine;


public class PanelRateThisGame : Panel
{


	/// <summary>
	/// Recipient, subject and body are joined into a mailto URL by OpenMail.
	/// </summary>
	protected string mailto = "hello@studio.example";
	protected string subject =  "Rogue Ninja Feedback";
	protected string body = "Hello FENDATRA,\n";
	protected string googleAppId = "id=com.zenranex.RogueNinja";
	protected string appleAppId = string.Empty;
	/// <summary>
	/// With the default 4, a vote of 1 to 3 stars opens the feedback email and 4 or 5 opens the
	/// store page.
	/// </summary>
	public int rateThreshold = 4;

	public PanelRateThisGame (){
	}


	public void Vote(int nbStar)
	{
        // The rating is recorded before either link opens, whichever way the vote goes.
        UserIntel.Instance.PlayerRatedGame();
		
        if (nbStar < rateThreshold)
		{
		   OpenMail();		
		}
        else
        {
            OpenStoreRating();
        } 
	}

    protected void OpenStoreRating()
    {
        Application.OpenURL("market://details?id=com.zenranex.RogueNinja");
        // The screen check keeps the prompt from leaving some other screen when it was opened from
        // a different context.
        if (UIGameplayController.Instance.CurrentlyDisplayedScreen == UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED)
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }
    }

    protected void OpenMail()
    {
        Application.OpenURL("mailto:" + mailto + "?subject=" + subject + "&body=" + body);
        if (UIGameplayController.Instance.CurrentlyDisplayedScreen == UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED)
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }
    }

    public void NeverAskAgain()
	{
        // Records the player as having rated, the same call a vote makes, without opening any
        // link.
        UserIntel.Instance.PlayerRatedGame();

        if (UIGameplayController.Instance.CurrentlyDisplayedScreen == UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED)
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }
    }
   
    public void AskMeLater ()
	{
		// Only sets the flag for today; unlike a vote, it does not record the player as having
		// rated.
		UserIntel.Instance.AskedRateToday = true;

        if (UIGameplayController.Instance.CurrentlyDisplayedScreen == UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED)
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }
	}

	


}
