// Stand-in for Unity's 2D collision geometry: overlap and ray tests of boxes, circles and edge chains.
using System;

namespace UnityEngine.Hosting
{
	class Shape
	{
		internal Vector2[] points;
		internal bool closed;
		internal bool circle;
		internal Vector2 center;
		internal float radius;
		internal Vector2 min;
		internal Vector2 max;

		internal static Shape Polygon(Vector2[] points, bool closed)
		{
			Shape s = new Shape { points = points, closed = closed };
			s.min = s.max = points[0];
			foreach (Vector2 p in points) {
				s.min = new Vector2(Math.Min(s.min.x, p.x), Math.Min(s.min.y, p.y));
				s.max = new Vector2(Math.Max(s.max.x, p.x), Math.Max(s.max.y, p.y));
			}
			return s;
		}

		internal static Shape Circle(Vector2 center, float radius)
		{
			return new Shape {
				circle = true, center = center, radius = radius,
				min = center - new Vector2(radius, radius), max = center + new Vector2(radius, radius)
			};
		}

		int EdgeCount { get { return closed ? points.Length : points.Length - 1; } }

		Vector2 EdgeStart(int i) { return points[i]; }
		Vector2 EdgeEnd(int i) { return points[(i + 1) % points.Length]; }

		internal bool Contains(Vector2 p)
		{
			if (circle) {
				return (p - center).sqrMagnitude <= radius * radius;
			}
			if (!closed) {
				return false;
			}
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++) {
				if ((points[i].y > p.y) != (points[j].y > p.y) &&
					p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x) {
					inside = !inside;
				}
			}
			return inside;
		}

		// touching, or apart by less than the tolerance, counts as overlapping (Unity's contact offset)
		internal static bool Overlap(Shape a, Shape b, float tolerance)
		{
			if (a.min.x > b.max.x + tolerance || b.min.x > a.max.x + tolerance || a.min.y > b.max.y + tolerance || b.min.y > a.max.y + tolerance) {
				return false;
			}
			if (a.circle && b.circle) {
				return (a.center - b.center).magnitude <= a.radius + b.radius + tolerance;
			}
			if (a.circle || b.circle) {
				Shape c = a.circle ? a : b, p = a.circle ? b : a;
				if (p.Contains(c.center)) {
					return true;
				}
				return p.Distance(c.center) <= c.radius + tolerance;
			}
			if (a.closed && b.closed) {
				return !Separated(a, b, tolerance) && !Separated(b, a, tolerance);
			}
			// an edge chain: each segment against the other shape
			Shape chain = a.closed ? b : a, other = a.closed ? a : b;
			for (int i = 0; i < chain.EdgeCount; i++) {
				Shape seg = Polygon(new[] { chain.EdgeStart(i), chain.EdgeEnd(i) }, true);
				if (other.closed) {
					if (!Separated(seg, other, tolerance) && !Separated(other, seg, tolerance)) {
						return true;
					}
				} else {
					for (int j = 0; j < other.EdgeCount; j++) {
						if (SegmentDistance(chain.EdgeStart(i), chain.EdgeEnd(i), other.EdgeStart(j), other.EdgeEnd(j)) <= tolerance) {
							return true;
						}
					}
				}
			}
			return false;
		}

		static bool Separated(Shape a, Shape b, float tolerance)
		{
			for (int i = 0; i < a.EdgeCount; i++) {
				Vector2 e = a.EdgeEnd(i) - a.EdgeStart(i);
				Vector2 axis = new Vector2(-e.y, e.x).normalized;
				if (axis == Vector2.zero) {
					continue;
				}
				float aMin, aMax, bMin, bMax;
				a.Project(axis, out aMin, out aMax);
				b.Project(axis, out bMin, out bMax);
				if (aMin > bMax + tolerance || bMin > aMax + tolerance) {
					return true;
				}
			}
			return false;
		}

		void Project(Vector2 axis, out float lo, out float hi)
		{
			lo = float.MaxValue;
			hi = float.MinValue;
			foreach (Vector2 p in points) {
				float d = Vector2.Dot(p, axis);
				lo = Math.Min(lo, d);
				hi = Math.Max(hi, d);
			}
		}

		internal float Distance(Vector2 p)
		{
			if (circle) {
				return Math.Max(0f, (p - center).magnitude - radius);
			}
			if (points.Length == 1) {
				return (p - points[0]).magnitude;
			}
			float best = float.MaxValue;
			for (int i = 0; i < EdgeCount; i++) {
				best = Math.Min(best, PointSegmentDistance(p, EdgeStart(i), EdgeEnd(i)));
			}
			return best;
		}

		static float PointSegmentDistance(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float len = ab.sqrMagnitude;
			float t = len == 0f ? 0f : Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
			return (p - (a + ab * t)).magnitude;
		}

		static float SegmentDistance(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			float t, u;
			if (SegmentHit(a, b - a, c, d, out t, out u)) {
				return 0f;
			}
			return Math.Min(Math.Min(PointSegmentDistance(a, c, d), PointSegmentDistance(b, c, d)),
				Math.Min(PointSegmentDistance(c, a, b), PointSegmentDistance(d, a, b)));
		}

		// ray origin + t * dir (t in [0,1] along the segment dir) against segment cd
		static bool SegmentHit(Vector2 origin, Vector2 dir, Vector2 c, Vector2 d, out float t, out float u)
		{
			Vector2 cd = d - c;
			float denom = dir.x * cd.y - dir.y * cd.x;
			t = u = 0f;
			if (Math.Abs(denom) < 1e-12f) {
				return false;
			}
			Vector2 oc = c - origin;
			t = (oc.x * cd.y - oc.y * cd.x) / denom;
			u = (oc.x * dir.y - oc.y * dir.x) / denom;
			return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
		}

		// distance along the unit direction to the first surface within maxDistance; a start inside hits at 0
		internal bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
		{
			distance = 0f;
			normal = -dir;
			if (Contains(origin)) {
				return true;
			}
			if (circle) {
				Vector2 oc = origin - center;
				float b = Vector2.Dot(oc, dir);
				float c = oc.sqrMagnitude - radius * radius;
				float disc = b * b - c;
				if (disc < 0f) {
					return false;
				}
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0f || t > maxDistance) {
					return false;
				}
				distance = t;
				normal = (origin + dir * t - center).normalized;
				return true;
			}
			float reach = float.IsInfinity(maxDistance) ? 1e6f : maxDistance;
			Vector2 ray = dir * reach;
			bool hit = false;
			float best = float.MaxValue;
			for (int i = 0; i < EdgeCount; i++) {
				float t, u;
				Vector2 a = EdgeStart(i), e = EdgeEnd(i);
				if (SegmentHit(origin, ray, a, e, out t, out u) && t * reach < best) {
					best = t * reach;
					Vector2 n = new Vector2(e.y - a.y, a.x - e.x).normalized;
					if (Vector2.Dot(n, dir) > 0f) {
						n = -n;
					}
					normal = n;
					hit = true;
				}
			}
			if (hit) {
				distance = best;
			}
			return hit;
		}
	}
}
