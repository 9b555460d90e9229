/// <summary>
/// Implemented by TrackingEvent; callers use TrackingEvent itself, so the interface declares
/// nothing.
/// </summary>
public interface ITrackingEvent
{
}
