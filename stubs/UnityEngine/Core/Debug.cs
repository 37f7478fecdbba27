// Stand-in for Unity's Debug: Log prints `[frame N] message` to the host's output; nothing is drawn.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Hosting.Engine.Print("[frame " + Hosting.World.frame + "] " + Text(message));
		}

		public static void LogError(object message)
		{
			Hosting.Engine.Print("[frame " + Hosting.World.frame + "] ERROR " + Text(message));
		}

		static string Text(object message)
		{
			if (message is float) {
				return ((float)message).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			return message == null ? "Null" : message.ToString();
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
