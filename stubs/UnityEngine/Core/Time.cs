// Stand-in for Unity's Time: a fixed 0.02 s frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Hosting.World.deltaTime; } }
		public static float fixedDeltaTime { get { return Hosting.World.FrameTime; } }
		public static float time { get { return (float)Hosting.World.now; } }

		public static float timeScale
		{
			get { return Hosting.World.timeScale; }
			set { Hosting.World.timeScale = value; }
		}
	}
}
