// Stand-in for the Unity engine: BaseMeshEffect and the Shadow and Outline effects, which change a Graphic's mesh in ModifyMesh.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // Puts a copy of the mesh, moved by effectDistance and tinted effectColor, under the original.
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            AddCopies(vh, new[] { m_EffectDistance });
        }

        // The copies come first, so they are drawn under the original; each copy keeps the original's triangles.
        protected void AddCopies(VertexHelper vh, Vector2[] offsets)
        {
            int n = vh.currentVertCount;
            List<UIVertex> original = new List<UIVertex>(n);
            for (int i = 0; i < n; i++) { UIVertex v = new UIVertex(); vh.PopulateUIVertex(ref v, i); original.Add(v); }
            List<int> indices = vh.GetIndices();
            vh.Clear();
            foreach (Vector2 offset in offsets)
            {
                List<UIVertex> copy = new List<UIVertex>(n);
                foreach (UIVertex v in original)
                {
                    UIVertex c = v;
                    c.position = v.position + new Vector3(offset.x, offset.y, 0f);
                    Color32 tint = m_EffectColor;
                    tint.a = (byte)(tint.a * v.color.a / 255);
                    c.color = tint;
                    copy.Add(c);
                }
                vh.AddUIVertexStream(copy, indices);
            }
            vh.AddUIVertexStream(original, indices);
        }
    }

    // The shadow copy at the four diagonal offsets.
    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            Vector2 d = effectDistance;
            AddCopies(vh, new[] { new Vector2(d.x, d.y), new Vector2(d.x, -d.y), new Vector2(-d.x, d.y), new Vector2(-d.x, -d.y) });
        }
    }
}
