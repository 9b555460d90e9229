/// <summary>
/// The text of a challenge in every language, indexed by LanguageCode:
/// 0 English, 1 French, 2 Spanish, 3 Italian, 4 German.
/// </summary>
public class ChallengeLocalizedDescription
{
	public string[] Descriptions;

	public ChallengeLocalizedDescription(string en, string fr, string sp, string it, string de)
	{
		Descriptions = new string[] { en, fr, sp, it, de };
	}
}
