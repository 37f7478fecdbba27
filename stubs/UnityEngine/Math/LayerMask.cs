// Stand-in for Unity's LayerMask: a bit per layer, with the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		// the project's layers (Unity's tag manager): the numbers its scripts assume
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "Ground", 8 }, { "Player", 9 }, { "Enemy", 12 }, { "Spike", 13 },
			{ "MovingPlatforms", 19 }, { "OneWayPlatforms", 20 }, { "OneWayDownPlatforms", 21 }
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static implicit operator int(LayerMask mask) { return mask.mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.mask = intVal; return m; }

		public override string ToString()
		{
			return mask.ToString();
		}
	}
}
