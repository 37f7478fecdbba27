// Stand-in for Unity's 2D physics: Rigidbody2D, Physics2D queries against the scene's colliders, RaycastHit2D.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		internal Vector2 velocityValue;
		public float gravityScale = 1f;
		public bool isKinematic;
		internal bool sleeping;

		public Vector2 velocity
		{
			get { return velocityValue; }
			set
			{
				velocityValue = value;
				sleeping = false;
			}
		}

		public void AddForce(Vector2 force)
		{
			// Mass is ignored, so force acts as if on a body of mass 1; Unity divides the force by
			// the body's mass.
			velocity += force * Time.fixedDeltaTime;
		}

		public void Sleep()
		{
			sleeping = true;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			if (dir == Vector2.zero) {
				return best;
			}
			float bestDistance = float.MaxValue;
			foreach (Collider2D c in Hosting.Physics.Colliders()) {
				if ((layerMask & (1 << c.go.layer)) == 0) {
					continue;
				}
				float d;
				Vector2 n;
				if (c.Shape().Raycast(origin, dir, distance, out d, out n) && d <= distance && d < bestDistance) {
					bestDistance = d;
					best.collider = c;
					best.distance = d;
					best.point = origin + dir * d;
					best.normal = n;
				}
			}
			return best;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			Hosting.Shape circle = Hosting.Shape.Circle(point, radius);
			foreach (Collider2D c in Hosting.Physics.Colliders()) {
				if ((layerMask & (1 << c.go.layer)) != 0 && Hosting.Shape.Overlap(circle, c.Shape(), 0f)) {
					return c;
				}
			}
			return null;
		}
	}
}

namespace UnityEngine.Hosting
{
	// the physics step: kinematic bodies move by their velocity, dynamic ones fall and stop on solid colliders, then trigger messages by Unity's rule
	static class Physics
	{
		const float ContactOffset = 0.01f;
		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		internal static void Clear()
		{
			touching.Clear();
		}

		static List<Collider2D> colliders = new List<Collider2D>();
		static int collidersVersion = -1;

		// the enabled colliders of the live active objects, gathered again only after a change
		internal static List<Collider2D> Colliders()
		{
			if (collidersVersion == World.version) {
				return colliders;
			}
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in World.Objects) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					Collider2D col = c as Collider2D;
					if (col != null && col.enabled && !col.destroyed) {
						all.Add(col);
					}
				}
			}
			colliders = all;
			collidersVersion = World.version;
			return all;
		}

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			foreach (GameObject go in World.Objects) {
				Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
				if (body != null && !body.sleeping) {
					if (body.isKinematic) {
						go.transform.position += (Vector3)(body.velocityValue * dt);
					} else {
						// Dynamic bodies here only fall and stop against solid boxes, with no
						// mass, rotation, friction or bounce, unlike Unity's full 2D solver.
						Move(body, colliders, dt);
					}
				}
			}
			// This step sends only trigger messages, while Unity also sends OnCollisionEnter2D,
			// OnCollisionStay2D and OnCollisionExit2D for solid contacts.
			Triggers(Colliders());
		}

		static void Move(Rigidbody2D body, List<Collider2D> colliders, float dt)
		{
			body.velocityValue += Physics2D.gravity * body.gravityScale * dt;
			Vector2 delta = body.velocityValue * dt;
			List<Collider2D> own = new List<Collider2D>();
			List<Shape> solids = new List<Shape>();
			foreach (Collider2D c in colliders) {
				if (c.attachedRigidbody == (Object)body) {
					if (!c.isTrigger) {
						own.Add(c);
					}
				} else if (!c.isTrigger) {
					solids.Add(c.Shape());
				}
			}
			if (own.Count > 0) {
				Vector2 min = own[0].Shape().min, max = own[0].Shape().max;
				foreach (Collider2D c in own) {
					Shape s = c.Shape();
					min = new Vector2(System.Math.Min(min.x, s.min.x), System.Math.Min(min.y, s.min.y));
					max = new Vector2(System.Math.Max(max.x, s.max.x), System.Math.Max(max.y, s.max.y));
				}
				float dx = Sweep(min, max, delta.x, true, solids);
				if (dx != delta.x) {
					body.velocityValue.x = 0f;
				}
				min.x += dx;
				max.x += dx;
				float dy = Sweep(min, max, delta.y, false, solids);
				if (dy != delta.y) {
					body.velocityValue.y = 0f;
				}
				delta = new Vector2(dx, dy);
			}
			body.go.transform.position += (Vector3)delta;
		}

		// how far a box may move along one axis before it meets a solid box it didn't already overlap
		static float Sweep(Vector2 min, Vector2 max, float move, bool alongX, List<Shape> solids)
		{
			if (move == 0f) {
				return 0f;
			}
			foreach (Shape s in solids) {
				float lo = alongX ? min.y : min.x, hi = alongX ? max.y : max.x;
				float sLo = alongX ? s.min.y : s.min.x, sHi = alongX ? s.max.y : s.max.x;
				if (hi <= sLo + 1e-4f || lo >= sHi - 1e-4f) {
					continue;
				}
				float near = alongX ? (move > 0 ? max.x : min.x) : (move > 0 ? max.y : min.y);
				float face = alongX ? (move > 0 ? s.min.x : s.max.x) : (move > 0 ? s.min.y : s.max.y);
				float gap = face - near;
				if (move > 0 && gap >= -1e-4f && gap < move) {
					move = System.Math.Max(0f, gap);
				} else if (move < 0 && gap <= 1e-4f && gap > move) {
					move = System.Math.Min(0f, gap);
				}
			}
			return move;
		}

		static void Triggers(List<Collider2D> colliders)
		{
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			Dictionary<Collider2D, Shape> shapes = new Dictionary<Collider2D, Shape>();
			Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D>();
			foreach (Collider2D c in colliders) {
				shapes[c] = c.Shape();
				bodies[c] = c.attachedRigidbody;
			}
			List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) {
						continue;
					}
					Rigidbody2D ra = bodies[a], rb = bodies[b];
					if ((ra == null && rb == null) || (ra != null && ra == rb) || a.go == b.go) {
						continue;
					}
					if (!Shape.Overlap(shapes[a], shapes[b], ContactOffset)) {
						continue;
					}
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) {
						entered.Add(pair);
					}
				}
			}
			HashSet<KeyValuePair<Collider2D, Collider2D>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider2D, Collider2D> pair in entered) {
				Notify(pair, "OnTriggerEnter2D");
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in now) {
				if (before.Contains(pair)) {
					Notify(pair, "OnTriggerStay2D");
				}
			}
			foreach (KeyValuePair<Collider2D, Collider2D> pair in before) {
				if (!now.Contains(pair) && Alive(pair.Key) && Alive(pair.Value)) {
					Notify(pair, "OnTriggerExit2D");
				}
			}
		}

		static bool Alive(Collider2D c)
		{
			return !c.destroyed && c.enabled && c.go.activeInHierarchy;
		}

		static void Notify(KeyValuePair<Collider2D, Collider2D> pair, string message)
		{
			Tell(pair.Key, pair.Value, message);
			Tell(pair.Value, pair.Key, message);
		}

		// trigger messages reach the collider's object and its body's object, disabled scripts included, as in Unity
		static void Tell(Collider2D self, Collider2D other, string message)
		{
			if (!Alive(self) || other.destroyed) {
				return;
			}
			Messages.Send(self.go, message, other, false);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.go != self.go && body.go.activeInHierarchy) {
				Messages.Send(body.go, message, other, false);
			}
		}
	}
}
