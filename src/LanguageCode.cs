/// <summary>
/// Languages of the game. The values 0..4 index ChallengeLocalizedDescription.Descriptions and
/// are stored in PlayerPrefs "SelectedLanguage", so the order must not change.
/// </summary>
public enum LanguageCode
{
	ENGLISH = 0,
	FRENCH = 1,
	SPANISH = 2,
	ITALIAN = 3,
	GERMAN = 4
}
