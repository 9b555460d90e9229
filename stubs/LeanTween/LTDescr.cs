// Stand-in for the LeanTween plug-in: one tween and its settings.
using System;
using UnityEngine;

public class LTDescr
{
	const float Epsilon = 1e-5f;   // float sums of frame steps may fall a hair short of the duration

	readonly float time;
	readonly Func<Action<float>> begin;
	Action<float> apply;           // made on the first step, when the start value is read
	float passed, direction = 1f;
	int loopCount;                 // 0 once, -1 ping-pong for ever, else legs left
	LeanTweenType easeType;
	Action onComplete;
	Action<object> onCompleteObject;
	internal readonly GameObject gameObject;
	internal bool removed;

	internal LTDescr(int id, GameObject gameObject, float time, Func<Action<float>> begin)
	{
		this.id = id;
		this.gameObject = gameObject;
		this.time = time;
		this.begin = begin;
	}

	public int id { get; private set; }

	public LTDescr setEase(LeanTweenType easeType) { this.easeType = easeType; return this; }

	// loops round trips, then it completes back at the start; 0 goes on until cancelled.
	public LTDescr setLoopPingPong(int loops) { loopCount = loops == 0 ? -1 : loops * 2; return this; }

	public LTDescr setLoopOnce() { loopCount = 0; return this; }

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }

	// Returns true when the tween has ended (its end value set).
	internal bool Advance(float dt)
	{
		if (apply == null)
			apply = begin();
		passed += dt * direction;
		if (direction > 0f ? passed < time - Epsilon : passed > Epsilon)
		{
			apply(Ease(Math.Clamp(passed / time, 0f, 1f)));
			return false;
		}
		apply(direction > 0f ? 1f : 0f);
		if (loopCount == 0 || loopCount == 1)
			return true;
		if (loopCount > 1)
			loopCount--;
		direction = -direction;
		return false;
	}

	internal void Complete()
	{
		if (onComplete != null)
			onComplete();
		else if (onCompleteObject != null)
			onCompleteObject(null);
	}

	float Ease(float t)
	{
		switch (easeType)
		{
		case LeanTweenType.easeInCubic:
			return t * t * t;
		case LeanTweenType.easeOutCubic:
			t -= 1f;
			return t * t * t + 1f;
		case LeanTweenType.easeInOutCubic:
			t *= 2f;
			if (t < 1f)
				return 0.5f * t * t * t;
			t -= 2f;
			return 0.5f * (t * t * t + 2f);
		case LeanTweenType.easeInOutCirc:
			t *= 2f;
			if (t < 1f)
				return -0.5f * (MathF.Sqrt(1f - t * t) - 1f);
			t -= 2f;
			return 0.5f * (MathF.Sqrt(1f - t * t) + 1f);
		case LeanTweenType.easeOutBounce:
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default:
			return t;
		}
	}
}
