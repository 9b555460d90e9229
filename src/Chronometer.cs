/*
 * Countdown timer. Init sets the duration, mode and finish callback and leaves the timer stopped;
 * StartChrono runs it. Each Update subtracts elapsed real or scaled time, and at zero or below the
 * timer stops and invokes the callback once.
 */
using UnityEngine;

public class Chronometer : MonoBehaviour {
	public float initialDuration;
	public float remainingTime;
	public System.Action finishAction;
	public bool running;
	public ChronometerMode mode;

	private float lastRealtimeCheck;
	private float realtimeCheck;


	public void Init(float time, ChronometerMode mode, System.Action finishAction)
	{
		initialDuration = time;
		remainingTime = time;
		this.mode = mode;
		this.finishAction = finishAction;
		running = false;
	}
	
	void Update ()
	{
		if (!running)
			return;

		switch (mode) {
			case ChronometerMode.REALTIME : 
				// REALTIME measures realtimeSinceStartup differences, so it ignores Time.timeScale
				// and keeps counting while timeScale is 0. Any other mode value falls back to it.
				UpdateRealTime ();
				break;
			case ChronometerMode.SCALED :
				UpdateScaledTime();
				break;
			default :
				UpdateRealTime();
				break;
		}

		// Stopping before the callback lets the callback restart the timer without being stopped
		// right after. remainingTime may end slightly below zero.
		if (remainingTime <= 0) {
			StopChrono ();
			finishAction.Invoke();
		}

	}

	public void StartChrono()
	{
		running = true;
		// Resetting the reference time here keeps time spent stopped from being subtracted when
		// realtime mode resumes.
		lastRealtimeCheck = Time.realtimeSinceStartup;
	}

	public void StopChrono()
	{
		running = false;
	}

	private void UpdateRealTime()
	{
		realtimeCheck = Time.realtimeSinceStartup;
		remainingTime -= realtimeCheck - lastRealtimeCheck;
		lastRealtimeCheck = realtimeCheck;
	}

	public void UpdateScaledTime()
	{
		// Scaled mode follows Time.timeScale, so it halts at timeScale 0.
		remainingTime -= Time.deltaTime;
	}
}
