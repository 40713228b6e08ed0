/*
 * Tints a UI graphic with a vertical gradient by blending each vertex from bottomColor to topColor
 * by its height within the mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class GradientEffect : BaseMeshEffect
{

	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive() || helper.currentVertCount == 0)
		{
			return;
		}

		List<UIVertex> vertices = new List<UIVertex>();
		helper.GetUIVertexStream(vertices);

		float bottomY = vertices[0].position.y;
		float topY = vertices[0].position.y;
		// Finds the lowest and highest Y in the vertex stream, starting from the first vertex.
		for (int i = 1; i < vertices.Count; i++)
		{
			float y = vertices[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}

		float height = topY - bottomY;

		UIVertex uiVertex = new UIVertex();
		for (int i = 0; i < helper.currentVertCount; i++)
		{
			helper.PopulateUIVertex(ref uiVertex, i);
			// Example: with Y from 0 to 100, a vertex at Y 25 gets a quarter blend from
			// bottomColor toward topColor.
			uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / height);
			helper.SetUIVertex(uiVertex, i);
		}
	}
}
