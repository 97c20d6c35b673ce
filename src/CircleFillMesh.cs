using UnityEngine;

/// <summary>
/// Round fill (the reload dial of AmmoInfo): a unit disc whose sector from 12 o'clock clockwise
/// up to fill (0 to 1) is drawn in activeColor and the rest in inactiveColor. The mesh is
/// rebuilt when fill changes.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CircleFillMesh : MonoBehaviour
{
	/// <summary>
	/// Segments of the full circle.
	/// </summary>
	private const int SEGMENTS = 32;

	[Range(0f, 1f)]
	[SerializeField] private float _fill = 1f;

	public Color activeColor = Color.white;
	public Color inactiveColor = Color.clear;

	private Mesh _mesh;

	public float fill
	{
		get { return _fill; }
		set
		{
			value = Mathf.Clamp01(value);
			if (_mesh != null && value == _fill)
			{
				return;
			}

			_fill = value;
			UpdateMesh();
		}
	}

	public void Start()
	{
		UpdateMesh();
	}

	/// <summary>
	/// A fan around the centre: SEGMENTS triangles, each coloured by whether its middle angle lies
	/// within the fill. The segment crossed by the fill edge is split there.
	/// </summary>
	private void UpdateMesh()
	{
		if (_mesh == null)
		{
			_mesh = new Mesh();
			_mesh.name = "CircleFill";
			GetComponent<MeshFilter>().mesh = _mesh;
		}

		int edge = Mathf.FloorToInt(_fill * SEGMENTS);
		bool split = edge < SEGMENTS && _fill * SEGMENTS > edge;
		int count = SEGMENTS + (split ? 1 : 0);
		var vertices = new Vector3[count * 3];
		var uv = new Vector2[count * 3];
		var colors = new Color[count * 3];
		var triangles = new int[count * 3];

		int t = 0;
		for (int i = 0; i < SEGMENTS; i++)
		{
			float from = (float) i / SEGMENTS;
			float to = (float) (i + 1) / SEGMENTS;
			if (split && i == edge)
			{
				AddTriangle(t++, from, _fill, activeColor, vertices, uv, colors, triangles);
				AddTriangle(t++, _fill, to, inactiveColor, vertices, uv, colors, triangles);
			}
			else
			{
				AddTriangle(t++, from, to, i < edge ? activeColor : inactiveColor, vertices, uv, colors, triangles);
			}
		}

		_mesh.Clear();
		_mesh.vertices = vertices;
		_mesh.uv = uv;
		_mesh.colors = colors;
		_mesh.triangles = triangles;
		_mesh.RecalculateBounds();
	}

	private static void AddTriangle(int index, float from, float to, Color color, Vector3[] vertices, Vector2[] uv, Color[] colors, int[] triangles)
	{
		int v = index * 3;
		vertices[v] = Vector3.zero;
		vertices[v + 1] = Point(from);
		vertices[v + 2] = Point(to);
		for (int k = 0; k < 3; k++)
		{
			uv[v + k] = new Vector2(0.5f + 0.5f * vertices[v + k].x, 0.5f + 0.5f * vertices[v + k].y);
			colors[v + k] = color;
			triangles[v + k] = v + k;
		}
	}

	/// <summary>
	/// Point on the unit circle at part of a turn clockwise from the top (radius 0.5).
	/// </summary>
	private static Vector3 Point(float part)
	{
		float angle = part * 2 * Mathf.PI;
		return new Vector3(0.5f * Mathf.Sin(angle), 0.5f * Mathf.Cos(angle), 0);
	}
}
