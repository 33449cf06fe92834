/*
 * This UI mesh effect recolours vertices along a two-colour gradient. It finds the mesh's minimum
 * and maximum on the chosen axis, maps each vertex position to 0–1 across that span, subtracts
 * Offset, and lerps from EndColor to StartColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
	public enum Type
	{
		Vertical,
		Horizontal
	};
	[SerializeField]
	private Color32 StartColor = Color.white;
	[SerializeField]
	private Color32 EndColor = Color.black;
	[SerializeField]
	public Type GradientType;
	[SerializeField]
	[Range(-1.5f,1.5f)]
	public float Offset=0;
	public override void ModifyMesh(VertexHelper helper)
	{
		// An inactive effect or an empty mesh leaves the vertex colours untouched.
		if (!IsActive() || helper.currentVertCount == 0)
		{
			return;
		}

		List<UIVertex> _VerticeList = new List<UIVertex>();
		helper.GetUIVertexStream(_VerticeList);
		int _VerticeCount = _VerticeList.Count;
		switch (GradientType)
		{
		case Type.Vertical:
			
			float _MinY;
			float _MaxY;

			// Min and max start from vertex 0, so the loop can skip it.
			_MinY = _VerticeList[0].position.y;
			_MaxY = _VerticeList[0].position.y;
			
			float _CurrentY =0; 

			for (int i = (_VerticeCount - 1); i >= 1; --i)
			{
				_CurrentY = _VerticeList[i].position.y;
				
				if (_CurrentY > _MaxY)
				{
					_MaxY = _CurrentY;
				}
				else if (_CurrentY < _MinY)
				{
					_MinY = _CurrentY;
				}
			}
			
			// For example, y from -50 to 50 gives _Part 0.01, so a vertex at y 0 gets t = 0.5 −
			// Offset. Color32.Lerp clamps t, so a large Offset floods whole regions with one end
			// colour.
			var _Part = 1 / (_MaxY - _MinY);

			var _CurrentVert  = new UIVertex();

			// The stream list only supplies the bounds; colours are written back per stored vertex
			// by index, and that count can differ from the triangle stream's.
			for (int i = 0; i < helper.currentVertCount; ++i)
			{
				helper.PopulateUIVertex(ref _CurrentVert, i);
				_CurrentVert.color = Color32.Lerp(EndColor, StartColor, _Part *(_CurrentVert.position.y-_MinY)-Offset);
				helper.SetUIVertex(_CurrentVert, i);
			}

			break;
		// This mirrors the vertical case on x, so StartColor lands on the rightmost vertices.
		case Type.Horizontal:
			
			float _MinXV;
			float _MaxXV;
			
			_MinXV = _VerticeList[0].position.x;
			_MaxXV = _VerticeList[0].position.x;
			
			float _CurrentXV =0; 
			
			for (int i = (_VerticeCount - 1); i >= 1; --i)
			{
				_CurrentXV = _VerticeList[i].position.x;
				
				if (_CurrentXV > _MaxXV)
				{
					_MaxXV = _CurrentXV;
				}
				else if (_CurrentXV < _MinXV)
				{
					_MinXV = _CurrentXV;
				}
			}
			
			var _PartV = 1 / (_MaxXV - _MinXV);
			
			var _CurrentVertV  = new UIVertex();
			
			for (int i = 0; i < helper.currentVertCount; ++i)
			{
				helper.PopulateUIVertex(ref _CurrentVertV, i);
				_CurrentVertV.color = Color32.Lerp(EndColor, StartColor, _PartV *(_CurrentVertV.position.x-_MinXV)-Offset);
				helper.SetUIVertex(_CurrentVertV, i);
			}

			break;
		default:
			break;
		}
	}
}
