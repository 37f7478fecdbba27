// Stand-in for Unity's Input: the keys and mouse taps that a scene's `at` lines feed in, frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static bool mouseDown;
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		// the game reads only key releases
		internal static void Key(KeyCode key, bool down)
		{
			if (!down) {
				released.Add(key);
			}
		}

		internal static void Tap(Vector3 screenPoint)
		{
			mouse = screenPoint;
			mouseDown = true;
		}

		internal static void EndFrame()
		{
			released.Clear();
			mouseDown = false;
		}

		internal static void Reset()
		{
			EndFrame();
			mouse = Vector3.zero;
		}
	}
}
