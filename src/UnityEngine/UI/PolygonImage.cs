/*
 * Replaces a Simple Image's quad with the sprite's own mesh, so only the sprite's outline is
 * drawn, stretched to fill the rect.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/PolygonImage", 16)]
    [RequireComponent(typeof(Image))]
    public class PolygonImage : BaseMeshEffect
    {
        #region 成員
        /// <summary>
        /// These buffers are static, so every instance shares them and each call rewrites them.
        /// </summary>
        private static Vector3[] fourCorners = new Vector3[4];
        private static UIVertex vertice = new UIVertex();
        private RectTransform rectTransform;
        private Image image;
        #endregion

        #region Unity
        protected PolygonImage()
        {

        }
        #endregion

        #region 繪製
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            if (rectTransform == null)
                rectTransform = GetComponent<RectTransform>();
            if (image == null)
                image = GetComponent<Image>();
            // The mesh is left unchanged unless the image is Simple, the sprite has a mesh other
            // than a 6-index quad, and the incoming mesh has exactly four vertices.
            if (image.type != Image.Type.Simple)//必須是簡單型
                return;

            Sprite sprite = image.overrideSprite;
            if (sprite == null || sprite.triangles.Length == 6)//不能是有切圖功能的
                return;
            if (vh.currentVertCount != 4)
                return;

            rectTransform.GetLocalCorners(fourCorners);//取得rectTransform的4大角落座標

            int count = sprite.vertices.Length;
            List<UIVertex> list = new List<UIVertex>(count);

            Vector2 center = sprite.bounds.center;
            Vector2 unit = new Vector2(1.0f / sprite.bounds.size.x, 1.0f / sprite.bounds.size.y);

            for (int i = 0; i < count; i++)
            {
                // Each sprite vertex is mapped to 0..1 within the sprite bounds and placed between
                // the bottom-left and top-right corners. With bounds centered at 0 and size 2,
                // vertex (0.5, -1) gives u 0.75 and v 0, and in a rect from -50 to 50 it lands at
                // (25, -50).
                float u = (sprite.vertices[i].x - center.x) * unit.x + 0.5f;
                float v = (sprite.vertices[i].y - center.y) * unit.y + 0.5f;

                vertice.position = new Vector2(
                    Mathf.Lerp(fourCorners[0].x, fourCorners[2].x, u),//x
                    Mathf.Lerp(fourCorners[0].y, fourCorners[2].y, v));//y
                vertice.color = image.color;
                vertice.uv0 = sprite.uv[i];
                list.Add(vertice);
            }

            count = sprite.triangles.Length;
            List<int> indexList = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                indexList.Add(sprite.triangles[i]);
            }

            vh.Clear();
            vh.AddUIVertexStream(list, indexList);
        } 
        #endregion
    }
} 
