/// <summary>
/// Listener registered with EventManager; receives the fired event with its payload.
/// </summary>
public delegate void EventAction(TrackingEvent evt);
