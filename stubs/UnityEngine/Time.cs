// Stand-in for Unity's engine: Time, Random, Mathf.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_Unscaled;
		static float s_DeltaTime;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float step)
		{
			s_DeltaTime = step * s_TimeScale;
			s_Time += s_DeltaTime;
			s_Unscaled += step;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_Unscaled = 0;
			s_DeltaTime = 0f;
			s_TimeScale = 1f;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 in this stub, so every run repeats the same sequence, unlike Unity, which
		/// seeds its generator differently on each start.
		/// </summary>
		static System.Random s_Rng = new System.Random(0);
		public static int seed
		{
			set { InitState(value); }
		}

		public static void InitState(int seed)
		{
			s_Rng = new System.Random(seed);
		}

		public static float value { get { return (float)s_Rng.Next(0, 16777217) / 16777216f; } }

		// max inclusive
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max exclusive; returns min when max <= min
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
}
