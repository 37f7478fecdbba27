// Stand-in for Unity's Random: seeded, so that every run of a scene repeats.
namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// The seed is fixed at 0, so every run repeats; Unity seeds its generator unpredictably.
		/// </summary>
		static System.Random generator = new System.Random(0);

		internal static void Reset()
		{
			generator = new System.Random(0);
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) {
						return v;
					}
				}
			}
		}
	}
}
