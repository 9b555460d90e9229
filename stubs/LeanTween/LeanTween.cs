// Stand-in for the LeanTween plug-in: tweens advanced once a frame by the player loop (Host.TweenStep) in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;

	static LeanTween()
	{
		Host.TweenStep += Step;
		Host.Resetting += () => { tweens.Clear(); lastId = 0; };
	}

	public static int tweensRunning { get { return tweens.Count; } }

	/// <summary>
	/// The count is ignored here, while LeanTween uses it to size its pool of tweens.
	/// </summary>
	public static void init(int maxSimultaneousTweens) { }

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Vector(gameObject, to, time, t => t.position, (t, v) => t.position = v);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Vector(gameObject, to, time, t => t.localPosition, (t, v) => t.localPosition = v);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 0, t => t.localPosition, (t, v) => t.localPosition = v); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 1, t => t.localPosition, (t, v) => t.localPosition = v); }
	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 2, t => t.localPosition, (t, v) => t.localPosition = v); }
	public static LTDescr moveY(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 1, t => t.position, (t, v) => t.position = v); }

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Vector(gameObject, to, time, t => t.localScale, (t, v) => t.localScale = v);
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 0, t => t.localScale, (t, v) => t.localScale = v); }
	public static LTDescr scaleY(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 1, t => t.localScale, (t, v) => t.localScale = v); }
	public static LTDescr scaleZ(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 2, t => t.localScale, (t, v) => t.localScale = v); }

	// Euler tweens take the short way round, like LeanTween's closestRot.
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, time, () => {
			Transform t = gameObject.transform;
			Vector3 a = t.localEulerAngles;
			Vector3 b = new Vector3(ClosestRot(a.x, to.x), ClosestRot(a.y, to.y), ClosestRot(a.z, to.z));
			return r => t.localEulerAngles = Lerp(a, b, r);
		});
	}

	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, time, () => {
			Transform t = gameObject.transform;
			float a = t.eulerAngles.y, b = ClosestRot(a, to);
			return r => { Vector3 e = t.eulerAngles; t.eulerAngles = new Vector3(e.x, Lerp(a, b, r), e.z); };
		});
	}

	// Turns by `add` degrees about the local axis through the object's own pivot.
	public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
	{
		return Add(gameObject, time, () => {
			Transform t = gameObject.transform;
			Quaternion q = t.localRotation;
			return r => t.localRotation = q * Quaternion.AngleAxis(Lerp(0f, add, r), axis);
		});
	}

	// Fades the Image on the RectTransform (nothing to fade without one).
	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		return Add(rectTrans.gameObject, time, () => {
			Image image = rectTrans.GetComponent<Image>();
			if (image == null)
				return r => { };
			float a = image.color.a;
			return r => { Color c = image.color; c.a = Lerp(a, to, r); image.color = c; };
		});
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(gameObject, time, () => r => callOnUpdate(Lerp(from, to, r)));
	}

	public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
	{
		return Add(gameObject, time, () => r => callOnUpdate(new Color(Lerp(from.r, to.r, r), Lerp(from.g, to.g, r), Lerp(from.b, to.b, r), Lerp(from.a, to.a, r))));
	}

	public static bool isTweening(int uniqueId) { return tweens.Exists(t => t.id == uniqueId); }

	public static bool isTweening(GameObject gameObject) { return tweens.Exists(t => ReferenceEquals(t.gameObject, gameObject)); }

	// Cancelling never calls onComplete.
	public static void cancel(int uniqueId) { Remove(t => t.id == uniqueId); }

	public static void cancel(GameObject gameObject) { Remove(t => ReferenceEquals(t.gameObject, gameObject)); }

	public static void cancelAll() { Remove(t => true); }

	static void Remove(Predicate<LTDescr> match)
	{
		foreach (LTDescr t in tweens.FindAll(match))
			t.removed = true;
		tweens.RemoveAll(match);
	}

	static LTDescr Add(GameObject gameObject, float time, Func<Action<float>> begin)
	{
		LTDescr tween = new LTDescr(++lastId, gameObject, time, begin);
		tweens.Add(tween);
		return tween;
	}

	static LTDescr Vector(GameObject gameObject, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
	{
		return Add(gameObject, time, () => {
			Transform t = gameObject.transform;
			Vector3 a = get(t);
			return r => set(t, Lerp(a, to, r));
		});
	}

	// Tweens one component (0 x, 1 y, 2 z), leaving the others as they are each frame.
	static LTDescr Axis(GameObject gameObject, float to, float time, int axis, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
	{
		return Add(gameObject, time, () => {
			Transform t = gameObject.transform;
			Vector3 v0 = get(t);
			float a = axis == 0 ? v0.x : axis == 1 ? v0.y : v0.z;
			return r => {
				Vector3 v = get(t);
				float x = Lerp(a, to, r);
				if (axis == 0) v.x = x; else if (axis == 1) v.y = x; else v.z = x;
				set(t, v);
			};
		});
	}

	// One pass a frame: tweens added during the pass start next frame; those that end this frame are
	// set to their end value first, then their onCompletes run in order (one cancelled meanwhile is skipped).
	static void Step()
	{
		List<LTDescr> ended = new List<LTDescr>();
		foreach (LTDescr t in tweens.ToArray())
		{
			if (t.removed)
				continue;
			if (t.gameObject == null)
				Remove(x => x == t);
			else if (t.Advance(Time.deltaTime))
				ended.Add(t);
		}
		foreach (LTDescr t in ended)
		{
			if (t.removed)
				continue;
			Remove(x => x == t);
			t.Complete();
		}
	}

	static float Lerp(float a, float b, float r) { return r == 1f ? b : a + (b - a) * r; }

	static Vector3 Lerp(Vector3 a, Vector3 b, float r) { return new Vector3(Lerp(a.x, b.x, r), Lerp(a.y, b.y, r), Lerp(a.z, b.z, r)); }

	static float ClosestRot(float from, float to)
	{
		float minusWhole = to - 360f, plusWhole = to + 360f;
		float toDiff = Math.Abs(to - from), minusDiff = Math.Abs(minusWhole - from), plusDiff = Math.Abs(plusWhole - from);
		if (toDiff < minusDiff && toDiff < plusDiff)
			return to;
		return minusDiff < plusDiff ? minusWhole : plusWhole;
	}
}
