/*
 * Draws a unit quad split into a filled and an empty band along one axis, so a bar or gauge can be
 * shown from vertex colors and a texture region. Each public inspector field has a private cached
 * copy, and the mesh is built only from the cached copies. LateUpdate copies changed public values
 * into the cache and calls UpdateMesh. The mesh is created lazily on the first build, and
 * OnDisable destroys it; because of ExecuteInEditMode, inspector edits also rebuild the mesh in
 * the editor.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[AddComponentMenu("TorreNor/Linear Fill")]
public class LinearFillMesh : MonoBehaviour
{
    /// <summary>
    /// Cached copies read by UpdateMesh; each differs from its public twin only until the next
    /// LateUpdate copies it over.
    /// </summary>
    private LinearFillMesh.TYPE _type;

    public LinearFillMesh.TYPE type;

    private Mesh _mesh;

    private Vector3[] _vertices;

    private Vector2[] _uv;

    private Color[] _colors;

    private int[] _triangles;

    /// <summary>
    /// Starts equal to the public default, so the first build in Start or OnEnable uses these
    /// values, not edited inspector values, until LateUpdate runs.
    /// </summary>
    private float _fill = 0.75f;

    [Range(0f, 1f)]
    public float fill = 0.75f;

    private Color _activeColor = Color.white;

    public Color activeColor = Color.white;

    private Color _inactiveColor = Color.clear;

    public Color inactiveColor = Color.clear;

    private Rect _textureRect = new Rect(0f, 0f, 1f, 1f);

    [TextureRect]
    public Rect textureRect = new Rect(0f, 0f, 1f, 1f);

    public void Awake()
    {
        // GetComponents also returns this instance, so a count above one means another
        // LinearFillMesh is already on the object and this one removes itself.
        if (base.gameObject.GetComponents<LinearFillMesh>().Length > 1)
        {
            UnityEngine.Object.DestroyImmediate(this);
        }
    }

    public void OnEnable()
    {
        this.UpdateMesh();
    }

    public void OnDisable()
    {
        // Detaches the mesh before destroying it; clearing _mesh makes the next UpdateMesh create
        // a new Mesh.
        base.GetComponent<MeshFilter>().mesh = null;
        UnityEngine.Object.DestroyImmediate(this._mesh);
        this._mesh = null;
    }

    public void Start()
    {
        this.UpdateMesh();
    }

    public void UpdateMesh()
    {
        // The Mesh and the triangle list are built once and kept; colors, vertices and UVs are
        // rebuilt on every call.
        if (this._mesh == null)
        {
            this._vertices = new Vector3[]
            {
                Vector3.zero,
                default(Vector3),
                default(Vector3),
                default(Vector3),
                default(Vector3),
                default(Vector3),
                default(Vector3),
                default(Vector3)
            };
            // Two quads of two triangles each: vertices 0,1,4,5 form the filled band and 2,3,6,7
            // the empty band. Vertices 1 and 2 (and 5 and 6) share a position but take different
            // colors, which gives a hard edge instead of a gradient across the split.
            this._triangles = new int[]
            {
                0,
                1,
                4,
                4,
                1,
                5,
                2,
                3,
                6,
                6,
                3,
                7
            };
            this._mesh = (base.GetComponent<MeshFilter>().mesh = new Mesh());
            this._mesh.name = "Mesh_LinearFill";
            // Keeps the generated mesh from being written into the scene or a build, since it is
            // rebuilt at runtime.
            this._mesh.hideFlags = (HideFlags.DontSave | HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild);
        }
        // Vertices 0, 1, 4 and 5 take the active color and the other four the inactive color,
        // matching the filled and empty quads.
        this._colors = new Color[]
        {
            this._activeColor,
            this._activeColor,
            this._inactiveColor,
            this._inactiveColor,
            this._activeColor,
            this._activeColor,
            this._inactiveColor,
            this._inactiveColor
        };
        // Horizontal fills left to right: indices 0 to 3 run along the top edge and 4 to 7 along
        // the bottom. With fill 0.75 the split sits at x = -0.5 + 0.75 = 0.25.
        if (this._type == LinearFillMesh.TYPE.HORIZONTAL)
        {
            this._vertices = new Vector3[]
            {
                new Vector3(-0.5f, 0.5f),
                new Vector3(-0.5f + this._fill, 0.5f),
                new Vector3(-0.5f + this._fill, 0.5f),
                new Vector3(0.5f, 0.5f),
                new Vector3(-0.5f, -0.5f),
                new Vector3(-0.5f + this._fill, -0.5f),
                new Vector3(-0.5f + this._fill, -0.5f),
                new Vector3(0.5f, -0.5f)
            };
            // U at the split is scaled inside textureRect, so with rect x 0.5, width 0.5 and fill
            // 0.5 the split samples u = 0.75.
            this._uv = new Vector2[]
            {
                new Vector2(this._textureRect.x, this._textureRect.y + this._textureRect.height),
                new Vector2(this._textureRect.x + this._fill * this._textureRect.width, this._textureRect.y + this._textureRect.height),
                new Vector2(this._textureRect.x + this._fill * this._textureRect.width, this._textureRect.y + this._textureRect.height),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y + this._textureRect.height),
                new Vector2(this._textureRect.x, this._textureRect.y),
                new Vector2(this._textureRect.x + this._fill * this._textureRect.width, this._textureRect.y),
                new Vector2(this._textureRect.x + this._fill * this._textureRect.width, this._textureRect.y),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y)
            };
        }
        else
        {
            // Vertical fills bottom to top: indices 0 to 3 run up the left edge and 4 to 7 up the
            // right. With fill 0.25 the split sits at y = 0.25 - 0.5 = -0.25.
            this._vertices = new Vector3[]
            {
                new Vector3(-0.5f, -0.5f),
                new Vector3(-0.5f, this._fill - 0.5f),
                new Vector3(-0.5f, this._fill - 0.5f),
                new Vector3(-0.5f, 0.5f),
                new Vector3(0.5f, -0.5f),
                new Vector3(0.5f, this._fill - 0.5f),
                new Vector3(0.5f, this._fill - 0.5f),
                new Vector3(0.5f, 0.5f)
            };
            this._uv = new Vector2[]
            {
                new Vector2(this._textureRect.x, this._textureRect.y),
                new Vector2(this._textureRect.x, this._textureRect.y + this._fill * this._textureRect.height),
                new Vector2(this._textureRect.x, this._textureRect.y + this._fill * this._textureRect.height),
                new Vector2(this._textureRect.x, this._textureRect.y + this._textureRect.height),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y + this._fill * this._textureRect.height),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y + this._fill * this._textureRect.height),
                new Vector2(this._textureRect.x + this._textureRect.width, this._textureRect.y + this._textureRect.height)
            };
        }
        // Vertices are set before triangles, because Unity checks triangle indices against the
        // current vertex count when triangles are assigned.
        this._mesh.vertices = this._vertices;
        this._mesh.colors = this._colors;
        this._mesh.uv = this._uv;
        this._mesh.triangles = this._triangles;
        // Bounds are recomputed because the vertex extent changes with fill, and culling uses
        // those bounds.
        this._mesh.RecalculateBounds();
    }

    /// <summary>
    /// Compares each public field with its cached copy and rebuilds the mesh at most once per
    /// frame, even when several fields changed.
    /// </summary>
    public void LateUpdate()
    {
        bool changed = false;
        if (this._fill != this.fill)
        {
            // Out-of-range fill values are clamped and written back to the public field, so the
            // next frame sees no difference and does not rebuild again.
            this.fill = Mathf.Clamp(this.fill, 0f, 1f);
            this._fill = this.fill;
            changed = true;
        }
        if (this._activeColor != this.activeColor)
        {
            this._activeColor = this.activeColor;
            changed = true;
        }
        if (this._inactiveColor != this.inactiveColor)
        {
            this._inactiveColor = this.inactiveColor;
            changed = true;
        }
        if (this._type != this.type)
        {
            this._type = this.type;
            changed = true;
        }
        if (this._textureRect != this.textureRect)
        {
            this._textureRect = this.textureRect;
            changed = true;
        }
        if (changed)
        {
            this.UpdateMesh();
        }
    }

    public enum TYPE
    {
        HORIZONTAL,
        VERTICAL
    }
}
