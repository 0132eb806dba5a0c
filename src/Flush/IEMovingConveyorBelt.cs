using Core.Enitites;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Builds a quad from four corner transforms and scrolls its texture by shifting UVs.
/// </summary>
public class IEMovingConveyorBelt : IEntity
{
    private MeshFilter meshFilter;
    private Mesh mesh;
    public Transform topLeft;
    public Transform bottomLeft;
    public Transform bottomRight;
    public Transform topRight;
    private List<Vector2> origUVs;

    public override void Init()
    {
        
		meshFilter = GetComponent<MeshFilter>();
        // meshFilter.mesh gives this renderer its own mesh instance, so edits do not change the
        // shared asset.
        mesh = meshFilter.mesh;
        
        var vertices = new List<Vector3>();
        // Vertex order must match the UV list and the triangle indices below.
        vertices.Add(topLeft.localPosition);
        vertices.Add(bottomLeft.localPosition);
        vertices.Add(bottomRight.localPosition);
        vertices.Add(topRight.localPosition);
        mesh.SetVertices(vertices);

        origUVs = new List<Vector2>();
        origUVs.Add(new Vector2(0, 1));
        origUVs.Add(new Vector2(0, 0));
        origUVs.Add(new Vector2(1, 0));
        origUVs.Add(new Vector2(1, 1));
        mesh.SetUVs(0, origUVs);
        
        var triangles = new int[] { 0, 2, 1, 0, 3, 2 };
        mesh.SetTriangles(triangles, 0);
        // Passing false keeps the mesh readable, which Move needs to read mesh.uv.
        mesh.UploadMeshData(false);
    }

    public void Move(float x)
    {
        // Divisor is left minus right x, e.g. -2 and 2 give -4, so a step of 0.05 shifts UVs by
        // -0.0125.
        x /= topLeft.localPosition.x - topRight.localPosition.x;
		Vector2[] uvs = mesh.uv;
		for (int i = 0; i < origUVs.Count; i++)
		{
			uvs[i].x += x;
		}
		mesh.uv = uvs;
    }
}
