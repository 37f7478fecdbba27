// Stand-in for Unity's UI graphics (Graphic, Image, Text): they keep colour, sprite and text; the mesh effects run on a plain quad.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		Color colorValue = Color.white;
		Material materialValue;
		internal bool dirty = true;
		internal readonly List<UIVertex> vertices = new List<UIVertex>();

		public Color color
		{
			get { return colorValue; }
			set
			{
				colorValue = value;
				dirty = true;
			}
		}

		public Material material
		{
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}

		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		// each changed graphic builds its quad and hands it to the mesh effects on its object
		internal static void RebuildAll()
		{
			foreach (GameObject go in Hosting.World.LiveObjects()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Graphic g in go.GetComponents<Graphic>()) {
					if (g.enabled && g.dirty) {
						g.dirty = false;
						g.Rebuild();
					}
				}
			}
		}

		void Rebuild()
		{
			Rect r = rectTransform.rect;
			VertexHelper helper = new VertexHelper();
			// Every graphic gets one quad of its rect here; Unity's Text builds quads for its
			// characters, and Image shapes its mesh from its sprite.
			helper.Add(new Vector3(r.xMin, r.yMin), colorValue);
			helper.Add(new Vector3(r.xMin, r.yMax), colorValue);
			helper.Add(new Vector3(r.xMax, r.yMax), colorValue);
			helper.Add(new Vector3(r.xMax, r.yMin), colorValue);
			foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>()) {
				if (effect.enabled) {
					effect.ModifyMesh(helper);
				}
			}
			vertices.Clear();
			vertices.AddRange(helper.vertices);
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Selectable : UIBehaviour
	{
	}

	public class Slider : Selectable
	{
		float sliderValue;

		public float value
		{
			get { return sliderValue; }
			// The value is always clamped to 0..1 here; Unity clamps between the slider's minValue
			// and maxValue.
			set { sliderValue = Mathf.Clamp01(value); }
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class VertexHelper
	{
		internal readonly List<UIVertex> vertices = new List<UIVertex>();

		internal void Add(Vector3 position, Color32 color)
		{
			UIVertex v = new UIVertex();
			v.position = position;
			v.color = color;
			vertices.Add(v);
		}

		public int currentVertCount { get { return vertices.Count; } }

		public void PopulateUIVertex(ref UIVertex vertex, int i)
		{
			vertex = vertices[i];
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			vertices[i] = vertex;
		}

		// the quad as two triangles, as Unity's stream gives it
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) {
				stream.Add(vertices[i]);
			}
		}
	}
}

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}
