// Stand-in for Unity's 2D colliders: box, circle and edge shapes placed in world space by their transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset = Vector2.zero;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = go.transform; t != null; t = t.parentValue) {
					Rigidbody2D body = t.go.GetComponent<Rigidbody2D>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Hosting.Shape s = Shape();
				return new Bounds(new Vector3((s.min.x + s.max.x) / 2f, (s.min.y + s.max.y) / 2f, go.transform.position.z), new Vector3(s.max.x - s.min.x, s.max.y - s.min.y, 0f));
			}
		}

		internal virtual Hosting.Shape Shape()
		{
			return Hosting.Shape.Polygon(new[] { (Vector2)go.transform.TransformPoint(offset) }, false);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Hosting.Shape Shape()
		{
			Transform t = go.transform;
			float hx = size.x / 2f, hy = size.y / 2f;
			return Hosting.Shape.Polygon(new Vector2[] {
				t.TransformPoint(new Vector3(offset.x - hx, offset.y - hy)),
				t.TransformPoint(new Vector3(offset.x + hx, offset.y - hy)),
				t.TransformPoint(new Vector3(offset.x + hx, offset.y + hy)),
				t.TransformPoint(new Vector3(offset.x - hx, offset.y + hy))
			}, true);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Hosting.Shape Shape()
		{
			Transform t = go.transform;
			Vector3 scale = t.lossyScale;
			return Hosting.Shape.Circle(t.TransformPoint(offset), radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)));
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override Hosting.Shape Shape()
		{
			Transform t = go.transform;
			List<Vector2> world = new List<Vector2>();
			foreach (Vector2 p in points) {
				world.Add(t.TransformPoint(p + offset));
			}
			return Hosting.Shape.Polygon(world.ToArray(), false);
		}
	}
}
