/// <summary>
/// Whether a Chronometer counts real time or scaled game time.
/// </summary>
public enum ChronometerMode
{
	REALTIME,
	SCALED
}
