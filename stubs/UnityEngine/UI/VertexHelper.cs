// Stand-in for the Unity engine: VertexHelper, the vertex and index lists a Graphic's mesh is built in (OnPopulateMesh, ModifyMesh).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();
        readonly List<Color32> m_Colors = new List<Color32>();
        readonly List<Vector2> m_Uv0S = new List<Vector2>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount { get { return m_Positions.Count; } }

        public void Clear()
        {
            m_Positions.Clear();
            m_Colors.Clear();
            m_Uv0S.Clear();
            m_Indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            m_Positions.Add(position);
            m_Colors.Add(color);
            m_Uv0S.Add(uv0);
        }

        public void AddVert(UIVertex v) { AddVert(v.position, v.color, v.uv0); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex.position = m_Positions[i];
            vertex.color = m_Colors[i];
            vertex.uv0 = m_Uv0S[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Positions[i] = vertex.position;
            m_Colors[i] = vertex.color;
            m_Uv0S[i] = vertex.uv0;
        }

        internal List<int> GetIndices() { return new List<int>(m_Indices); }

        // Vertices and indices as given; the indices refer to the vertices of this stream.
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            // Unlike Unity, which appends indices unchanged and skips null lists, this stub shifts
            // each index by the vertices already held (4 held: 0 becomes 4) and throws on null.
            int start = currentVertCount;
            foreach (UIVertex v in verts) AddVert(v);
            foreach (int i in indices) m_Indices.Add(start + i);
        }
    }
}
