/// <summary>
/// Payload access of an event: keyed data that can be written, tested and read back.
/// </summary>
public interface ITrackingEvent
{
	TrackingEvent SetData(string key, System.Object value);

	bool ContainsData(string key);

	System.Object GetData(string key);

	T GetData<T>(string key);
}
