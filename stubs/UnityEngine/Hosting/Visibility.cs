// Stand-in for Unity's renderer visibility: OnBecameVisible/OnBecameInvisible as an object enters or leaves the main camera's view.
using System.Collections.Generic;

namespace UnityEngine.Hosting
{
	static class Visibility
	{
		static readonly HashSet<GameObject> visible = new HashSet<GameObject>();

		internal static void Clear()
		{
			visible.Clear();
		}

		internal static void Check()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in World.LiveObjects()) {
				if (!Messages.Has(go, "OnBecameVisible") && !Messages.Has(go, "OnBecameInvisible")) {
					continue;
				}
				if (!go.activeInHierarchy) {
					visible.Remove(go);
					continue;
				}
				// Only Camera.main and the 2D colliders' extent decide visibility here, while
				// Unity sends these messages for each renderer that any camera sees.
				bool sees = cam != null && cam.Sees(Extent(go));
				if (sees && visible.Add(go)) {
					Messages.Send(go, "OnBecameVisible", null, false);
				} else if (!sees && visible.Remove(go)) {
					Messages.Send(go, "OnBecameInvisible", null, false);
				}
			}
			visible.RemoveWhere(o => o.destroyed);
		}

		// the object's colliders give its extent; without one, its position
		static Bounds Extent(GameObject go)
		{
			Collider2D[] colliders = go.GetComponents<Collider2D>();
			if (colliders.Length == 0) {
				return new Bounds(go.transform.position, Vector3.zero);
			}
			Bounds b = colliders[0].bounds;
			Vector3 min = b.min, max = b.max;
			foreach (Collider2D c in colliders) {
				min = new Vector3(System.Math.Min(min.x, c.bounds.min.x), System.Math.Min(min.y, c.bounds.min.y));
				max = new Vector3(System.Math.Max(max.x, c.bounds.max.x), System.Math.Max(max.y, c.bounds.max.y));
			}
			return new Bounds((min + max) / 2f, max - min);
		}
	}
}
