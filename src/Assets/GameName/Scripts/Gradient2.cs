/*
 * Tints UI graphics with a vertical gradient. It scans the vertex stream for the lowest and
 * highest y, then blends each vertex colour from bottomColor at the lowest y to topColor at the
 * highest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient2 : BaseMeshEffect
{
	public Color32 topColor = Color.white;

	public Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive() || helper.currentVertCount == 0)
		{
			return;
		}
		List<UIVertex> list = new List<UIVertex>();
		helper.GetUIVertexStream(list);
		float y = list[0].position.y;
		float y2 = list[0].position.y;
		// Only positions are scanned here; colours are written through PopulateUIVertex and
		// SetUIVertex below.
		for (int i = 1; i < list.Count; i++)
		{
			float y3 = list[i].position.y;
			if (y3 > y2)
			{
				y2 = y3;
			}
			else if (y3 < y)
			{
				y = y3;
			}
		}
		float num = y2 - y;
		UIVertex vertex = default(UIVertex);
		for (int j = 0; j < helper.currentVertCount; j++)
		{
			helper.PopulateUIVertex(ref vertex, j);
			// With y running from -50 to 50, a vertex at 0 gets the colour halfway between the
			// two.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - y) / num);
			helper.SetUIVertex(vertex, j);
		}
	}
}
