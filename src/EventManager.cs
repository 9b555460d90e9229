using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dispatches events by type. Removals are queued and applied only at the start of the next
/// FireEvent, so a listener can call Forget while the list is being iterated.
/// </summary>
public class EventManager : MonoBehaviour {

	public static EventManager _instance;

	/* Dictionary matching EventType's and their listeners */
	Dictionary<EventType, List<EventAction>> eventMapping;

	/* List of (Type, Action) necessary to stop listenning to events at the end of a frame */
	List<KeyValuePair<EventType, EventAction>> listenersToRemove;

	/* boolean preventing the List from being edited when listenersToRemove is being read */
	/* Would it be possible for an Action to Remove its ownself ? No, because it's being invoked.*/
	bool shouldFlushList;

	#region singleton
	private static object _lock = new object();
	#endregion

	#region Unity Methods

	/// <summary>
	/// Starting from an empty mapping here means listeners registered in an earlier scene's manager
	/// are not carried over.
	/// </summary>
	void Awake(){
		eventMapping = new Dictionary<EventType, List<EventAction>>();
		listenersToRemove = new List<KeyValuePair<EventType, EventAction>> ();
		shouldFlushList = false;

		// Might be dirty to do it this way but the garbage collector doesn't take care of the Dictionnary containing the events
		// An alternative would be to set it to Null, which would have the same effect but will provoke an exception should someone try to listen
		// to an event after that.
		Bomb.ClearEventListeners();
		// Static subscriber lists on these classes, and the alert, outlive the scene, so they are
		// cleared whenever a manager wakes.
		Enemy.ClearEventListeners();
		Enemy.StopAlert();
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Fire an event of the specified type and the default payload.
	/// </summary>
	/// <param name="type">Event Type.</param>
	public void FireEvent(EventType type){
		FireEvent (new TrackingEvent (type));
	}

	/// <summary>
	/// Fire an event of the specified type and payload.
	/// </summary>
	/// <param name="type">Event Type.</param>
	/// <param name="payload">Payload.</param>
	public void FireEvent(EventType type, Hashtable payload){
		FireEvent(new TrackingEvent(type, payload));
	}

	/// <summary>
	/// Fire the specified event.
	/// </summary>
	/// <param name="evt">Event.</param>
	public void FireEvent(TrackingEvent evt){

		/* If necessarily, remove any listeners that might have been listed to be removed since last frame */
		if (shouldFlushList){
			// Flushing before the loop keeps the listener list from changing during foreach, which
			// would throw.
			FlushListenersToRemove ();
		}

		/* Search for eventType in the dictionnary */
		if (eventMapping.ContainsKey(evt.type)){

			/* We reserve a list of Listeners */
			List<EventAction> listeners = eventMapping[evt.type];
			/* We loop on all entries in a copy of that list: a listener may Listen, or Forget and fire, meanwhile */
			foreach(EventAction action in new List<EventAction>(listeners)){

				/* We invoke them */
				action.Invoke(evt);
			}
		}
	}
		

	/// <summary>
	/// Listen to an event of a certain type and register our action as the behaviour
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="action">Action.</param>
	public int Listen(EventType type, EventAction action){

		/* If dictionnary doesn't already contain EventType, register it */
		if (!eventMapping.ContainsKey (type))
			eventMapping.Add (type, new List<EventAction>());

		/* Add Action to the behaviours registered for this event type */
		eventMapping [type].Add (action);

		// The returned index is only valid until a listener of this type is removed, since removal
		// shifts later entries down.
		return eventMapping [type].Count - 1;
	}

	/// <summary>
	/// Stop listening to an event of a certain type.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="action">Action.</param>
	public void Forget(EventType type, EventAction action){

		// Forgetting a type that was never listened to is a no-op and queues nothing.
		if (!eventMapping.ContainsKey (type)) return;

		// A Forget called from inside a listener still lets the remaining listeners of the current
		// dispatch run, the forgotten action among them; the removal is applied when the next
		// FireEvent starts.
		MarkActionToRemove (type, action);
	}


	#endregion

	#region Private Methods

	/// <summary>
	/// Marks an action to be removed from the list of Listeners.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="action">Action.</param>
	void MarkActionToRemove(EventType type, EventAction action){
		// Duplicates are allowed; each queued entry removes one occurrence of the action.
		listenersToRemove.Add (new KeyValuePair<EventType, EventAction> (type, action));
		shouldFlushList = true;
	}

	/// <summary>
	/// Flushs the listeners to remove.
	/// </summary>
	void FlushListenersToRemove(){
		foreach (KeyValuePair<EventType, EventAction> pair in listenersToRemove) {
			RemoveAction (pair);
		}
		listenersToRemove.Clear ();
		shouldFlushList = false;
	}

	/// <summary>
	/// Removes the action
	/// </summary>
	/// <param name="typeAction">KeyValuePair of type EventType and EventAction to be removed.</param>
	void RemoveAction(KeyValuePair<EventType, EventAction> typeAction){
		// List.Remove takes the first matching delegate only and is a no-op when it is absent.
		eventMapping [typeAction.Key].Remove (typeAction.Value);
	}

	public void Ping(){
		Debug.Log ("Hello from Event Manager");
	}

	#endregion

	#region Getter

	public static EventManager Instance{
		get {
			// The lock guards creation, but Find and AddComponent still have to run on the main
			// thread.
			lock (_lock) {
				if (_instance == null) {
					_instance = (EventManager)FindObjectOfType (typeof(EventManager));

					// With several managers in the scene, an arbitrary one is kept and reported;
					// no extra manager is created.
					if (FindObjectsOfType (typeof(EventManager)).Length > 1) {
						Debug.LogError ("[Singleton] Something went really wrong  " +
							"- there should never be more than 1 singleton! " +
							"Reopenning the scene might fix it.");
						return _instance;
					}

					// With no manager in the scene, one is created and kept across scene loads.
					if (_instance == null) {
						GameObject singleton = new GameObject ();
						_instance = singleton.AddComponent<EventManager> ();
						singleton.name = "(singleton) " + typeof(EventManager).ToString ();

						DontDestroyOnLoad (singleton);

						Debug.Log ("[Singleton] An instance of " + typeof(EventManager) +
							" is needed in the scene, so '" + singleton +
							"' was created with DontDestroyOnLoad.");
					}
				}

				return _instance;
			}
		}
	}

	#endregion

}
