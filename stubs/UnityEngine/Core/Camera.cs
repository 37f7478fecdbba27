// Stand-in for Unity's Camera: an orthographic view of a 1280x720 screen; nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal const float ScreenWidth = 1280f;
		internal const float ScreenHeight = 720f;

		public float orthographicSize = 5f;

		/// <summary>
		/// The stub fixes this at 1280/720, whereas Unity computes it from the screen or viewport.
		/// </summary>
		public float aspect { get { return ScreenWidth / ScreenHeight; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Hosting.World.Objects) {
					if (go.activeInHierarchy && go.tag == "MainCamera") {
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) {
							return c;
						}
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / ScreenWidth - 0.5f) * 2f * orthographicSize * aspect,
				p.y + (position.y / ScreenHeight - 0.5f) * 2f * orthographicSize,
				p.z + position.z);
		}

		internal bool Sees(Bounds b)
		{
			Vector3 p = transform.position;
			float halfWidth = orthographicSize * aspect;
			return b.max.x >= p.x - halfWidth && b.min.x <= p.x + halfWidth && b.max.y >= p.y - orthographicSize && b.min.y <= p.y + orthographicSize;
		}
	}
}
