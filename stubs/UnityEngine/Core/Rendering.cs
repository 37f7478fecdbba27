// Stand-in for Unity's renderers, materials, sprites and animators: they keep their values; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material materialValue;

		public Material material
		{
			get { return materialValue ?? (materialValue = new Material()); }
		}
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Sprite : Object
	{
	}

	public class Animator : Behaviour
	{
	}
}
