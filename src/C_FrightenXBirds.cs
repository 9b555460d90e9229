/*
 * Counts BIRD_FRIGHTENED events and calls Win when the count reaches the goal given to Config.
 * Reset clears the count. GetProgression turns the count into a fraction between 0 and 1.
 * Description takes the text for the current language from the static table and puts the goal in
 * place of X.
 */
using System;

[Serializable]
public class C_FrightenXBirds : Challenge
{
    // ---------- VARIABLES ----------
    int nbBirdToWin;
    int nbBirdFrightened;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Frighten X birds",
        "Effraie X oiseaux",
        "asustar X pájaros",
        "Spaventare X uccelli", 
        "erschrecken X vögel"
    );

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.FrightenXBirds;
        ChallengesManager.Instance.Listen(this, EventType.BIRD_FRIGHTENED, OnBirdFrightened);
    }

    public Challenge Config(int nbBirdToWin)
    {
        this.nbBirdToWin = nbBirdToWin;
        return this;
    }

    /// <summary>
    /// Reset the challenge progression
    /// </summary>
    protected override void Reset()
    {
        nbBirdFrightened = 0;
    }

    /// <summary>
    /// Called when BIRD_FRIGHTENED event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    private void OnBirdFrightened(TrackingEvent evt)
    {
        nbBirdFrightened++;
        // With >=, a goal of 0 or 1 is met by the first bird, and every later bird meets the test
        // again.
        if (nbBirdFrightened >= nbBirdToWin)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // Returning 1 for a goal of 0 avoids dividing by zero, and the second check keeps the
        // result from going above 1.
        if (nbBirdToWin == 0 || nbBirdFrightened >= nbBirdToWin)
            return 1.0f;
        // For example, 3 birds out of a goal of 4 gives 0.75.
        return (float)nbBirdFrightened / (float)nbBirdToWin;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            // LanguageManager.CurrentLanguage picks which of the five texts is used.
            return translation.Replace("X", nbBirdToWin.ToString());
        }
    }
}
