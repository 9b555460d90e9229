/// <summary>
/// Outcome of a mission: the medals won (completed, completed without a kill) and the completion
/// time in seconds; a time of -1 means no time is recorded.
/// </summary>
public class MissionResult
{
	public string MissionUniqueId;
	public bool Completed;
	public bool CompletedNoKill;
	public float CompletionTime;

	public MissionResult(string missionUniqueId)
	{
		MissionUniqueId = missionUniqueId;
		Completed = false;
		CompletedNoKill = false;
		CompletionTime = -1;
	}
}
