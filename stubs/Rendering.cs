// Stand-in for Unity's rendering components: nothing is drawn; renderer, line and mesh data are kept,
// and an orthographic Camera maps between screen pixels (Screen.width/height) and the world.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Mesh : Object
    {
        Vector3[] meshVertices = new Vector3[0];
        Vector2[] meshUv = new Vector2[0];
        int[] meshTriangles = new int[0];

        // Arrays are copied in and out, as in Unity.
        public Vector2[] uv { get => (Vector2[])meshUv.Clone(); set => meshUv = (Vector2[])value.Clone(); }

        public void SetVertices(List<Vector3> inVertices) => meshVertices = inVertices.ToArray();

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            meshUv = uvs.ToArray();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            meshTriangles = (int[])triangles.Clone();
        }

        // No GPU here: the data stays readable.
        public void UploadMeshData(bool markNoLongerReadable) { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; } = new Mesh();
    }

    public class Camera : Behaviour
    {
        // The first active and enabled camera (the scene has no tags here).
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled) return c;
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5;

        // Width over height: Screen.width / Screen.height.
        public float aspect => (float)Screen.width / Screen.height;

        // Orthographic projection; the camera looks along its forward (+z) and z is the distance along it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3(
                (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                (position.y / Screen.height * 2 - 1) * orthographicSize,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                (local.y / orthographicSize + 1) / 2 * Screen.height,
                local.z);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
    }
}
