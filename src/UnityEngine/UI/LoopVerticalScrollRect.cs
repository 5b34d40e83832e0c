using System;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace UnityEngine.UI
{
    //垂直LoopScrollRect組件
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        private MarchingBytes.EasyObjectPool mEasyObjectPool = null;

        protected override float GetSize(RectTransform item)
        {
            float size = LayoutUtility.GetPreferredHeight(item);
            return size + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            GameObject go = new GameObject("ContentGameObject_Pool");
            mEasyObjectPool = go.AddComponent<MarchingBytes.EasyObjectPool>();
            go.transform.SetParent(transform);
        }

        protected override void Start()
        {
            base.Awake();
            directionSign = -1;
            var gridLayout = content.GetComponent<GridLayoutGroup>();
            if (gridLayout != null && gridLayout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        //自定義初始化函式
        public LoopVerticalScrollRect InitLoopScrollRect(GameObject iPoolObject, Action<Transform, int> iDisPlayAction)
        {
            ItemDisplayAction = iDisPlayAction;
            //初始化物件池表格
            mEasyObjectPool.InitPools(iPoolObject);

            //清空原始內容物件並自定義
            ScrollRect oirginalScrollRect = this.GetComponent<ScrollRect>();
            this.content = oirginalScrollRect.content;

            //Pool
            prefabPool = mEasyObjectPool;
            prefabPoolName = iPoolObject.name;

            //多設定檢查
            this.horizontal = oirginalScrollRect.horizontal;
            this.vertical = oirginalScrollRect.vertical;

            //懸浮拖露出Update更新時間，不然會判定NewItem失敗
            UnityEngine.Object.Destroy(oirginalScrollRect);
            return this;
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                        threshold = size * 1.1f;//增加臨界值
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                    changed = true;
            }

            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                        threshold = size * 1.1f;//增加臨界值
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                    changed = true;
            }
            return changed;
        }
    }
}
