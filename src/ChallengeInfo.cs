/// <summary>
/// Holds one challenge type's record: the type, how many challenges were started, and the most
/// recently succeeded challenge, which starts null and is replaced each time
/// UpdateLastSuccessChallenge is called.
/// </summary>
public class ChallengeInfo
{
	public ChallengeType challengeType;

	public Challenge lastSuccessChallenge {get;private set;}
	public int nbChallengeStarted;


	public ChallengeInfo(ChallengeType challengeType)
	{
		this.challengeType = challengeType;
		lastSuccessChallenge = null;
		nbChallengeStarted = 0;
	}

	public void UpdateLastSuccessChallenge(Challenge lastChallenge)
	{
		lastSuccessChallenge = lastChallenge;
	}

}
