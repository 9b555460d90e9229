/// <summary>
/// How loud a sound on the grid is; the number is the hearing radius in cases.
/// </summary>
public enum SoundLoudness
{
	MEDIUM = 3
}
