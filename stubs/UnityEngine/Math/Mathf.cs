// Stand-in for Unity's Mathf: the float helpers the game's scripts use.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		internal const float Infinity = float.PositiveInfinity;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) {
				return min;
			}
			return value > max ? max : value;
		}

		internal static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float deltaTime = Time.deltaTime;
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (target - current > 0f == output > target) {
				output = target;
				// With a zero deltaTime the velocity is set to 0 here. Unity divides anyway,
				// giving 0/0, which is NaN.
				currentVelocity = deltaTime > 0f ? (output - target) / deltaTime : 0f;
			}
			return output;
		}
	}
}
