/// <summary>
/// Visual theme of a map section.
/// </summary>
public enum MapThemes
{
	NORMAL,
	NIGHT,
	SNOW,
	MYSTIC
}
