using System.Collections;
using UnityEngine;

/// <summary>
/// Carries an event type with an optional Hashtable payload that is created lazily on the first
/// write or lookup.
/// </summary>
public class TrackingEvent : ITrackingEvent
{
    public EventType type;
    public Hashtable payload;

    #region Constructors

    /// <summary>
    /// Creation TrackingEvent helper class
    /// </summary>
    public TrackingEvent()
    {
        type = EventType.UNDEFINED;
        payload = null;
    }

    /// <summary>
    /// Creation TrackingEvent helper class
    /// </summary>
    /// <param name="type">EventType type</param>
    public TrackingEvent(EventType type)
    {
        this.type = type;
        this.payload = null;

    }

    /// <summary>
    /// Creation TrackingEvent helper class
    /// </summary>
    /// <param name="type">EventType type</param>
    /// <param name="payload">Hashtable payload</param>
    public TrackingEvent(EventType type, Hashtable payload)
    {
        this.type = type;
        this.payload = payload;
    }

    #endregion

    #region Interface Implementation

    /// <summary>
    /// Set the data with key name
    /// </summary>
    /// <param name="key">Key name for this data.</param>
    /// <param name="value">Data.</param>
    /// <returns></returns>
    public TrackingEvent SetData(string key, System.Object value)
    {
        CheckPayload();
        
        // Setting an existing key overwrites its value; SetData returns this so calls can be
        // chained.
        payload[key] = value;

        return this;
    }

    /// <summary>
    /// Instantiates the payload if necessary
    /// </summary>
    private void CheckPayload()
    {
        if (payload == null)
            payload = new Hashtable();
    }

    /// <summary>
    /// Determines whether this TrackingEvent contains data with the specified key.
    /// </summary>
    /// <returns><c>true</c> if the specified key is not null and contains a data for this key; otherwise, <c>false</c>.</returns>
    /// <param name="key">Key.</param>
    public bool ContainsData(string key)
    {
        // Even a read creates an empty payload, so after this call payload is never null.
        CheckPayload();

        return payload.ContainsKey(key);
    }

    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <returns>The data if available; otherwise, null.</returns>
    /// <param name="key">Key.</param>
    public System.Object GetData(string key)
    {
        // A missing key returns null instead of throwing, but callers that cast to a value type
        // will then throw.
        if (ContainsData(key))
            return payload[key];
        return null;
    }

    /// <summary>
    /// Gets the data, explicit conversion is expected afterward
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="key">Key.</param>
    /// <typeparam name="T">Type to cast.</typeparam>
    public T GetData<T>(string key)
    {
        // The cast throws when the stored type differs from T, or when the value is null and T is
        // a value type.
        return (T)GetData(key);
    }

    #endregion

}
