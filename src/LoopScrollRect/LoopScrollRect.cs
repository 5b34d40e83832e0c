// Stand-in for the Loop Scroll Rect plugin (UnityEngine.UI.LoopScrollRect), the base of the tree's
// LoopHorizontalScrollRect and LoopVerticalScrollRect: keeps only the cells that cover the viewport, taking them
// from and returning them to an EasyObjectPool. It lives in the game because it uses the game's
// MarchingBytes.EasyObjectPool stand-in and ScrollObjectOnScreen.
// Positions are plain values (no layout pass): cells are laid one after another along the scroll axis from the
// content's start, and the content's anchoredPosition is the scroll offset (the subclass's GetVector direction).
using System;
using System.Collections.Generic;
using MarchingBytes;

namespace UnityEngine.UI
{
    public abstract class LoopScrollRect : MonoBehaviour
    {
        public EasyObjectPool prefabPool;
        public string prefabPoolName;
        /// <summary>Number of data items; a cell shows one item.</summary>
        public int totalCount;
        public float threshold = 100;
        public RectTransform content;
        public bool horizontal;
        public bool vertical;
        /// <summary>Called with a cell and its data index whenever a cell is shown for an item.</summary>
        public Action<Transform, int> ItemDisplayAction;
        /// <summary>Called with the normalized scroll position (as ScrollRect's: y 1 at the top, x 0 at the left) when it changes.</summary>
        public ScrollRect.ScrollRectEvent onValueChanged = new ScrollRect.ScrollRectEvent();

        protected int directionSign = 0;
        /// <summary>Spacing between cells along the scroll axis.</summary>
        protected float contentSpacing = 0;
        /// <summary>Data index of the first cell and one past the last cell.</summary>
        protected int itemTypeStart = 0;
        protected int itemTypeEnd = 0;

        readonly List<RectTransform> cells = new List<RectTransform>();
        readonly List<float> cellSizes = new List<float>();
        float contentSize;
        Vector2 prevPosition;
        float prevContentSize;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        bool IsVerticalAxis { get { return GetDimension(new Vector2(0f, 1f)) != 0f; } }

        /// <summary>Returns every cell to the pool and starts again with the item at offset at the viewport's start.</summary>
        public void RefillCells(int offset = 0)
        {
            ReturnAllCells();
            itemTypeStart = itemTypeEnd = Mathf.Clamp(offset, 0, Math.Max(totalCount, 0));
            if (content != null)
                content.anchoredPosition = Vector2.zero;
            UpdateBounds();
        }

        /// <summary>Returns every cell to the pool and shows them again from the current first item, keeping the scroll offset;
        /// totalCount may have changed.</summary>
        public void RefillCells_Current()
        {
            ReturnAllCells();
            itemTypeStart = itemTypeEnd = Mathf.Clamp(itemTypeStart, 0, Math.Max(totalCount, 0));
            UpdateBounds();
        }

        /// <summary>Returns every cell to the pool; the list is empty (totalCount 0) afterwards.</summary>
        public void ClearCells()
        {
            ReturnAllCells();
            totalCount = 0;
            itemTypeStart = itemTypeEnd = 0;
        }

        /// <summary>The cell that shows the data index, or ScrollObjectOnScreen.NullTargetOnScreen when none does.</summary>
        public ScrollObjectOnScreen GetDataIndexObject(int index)
        {
            if (index < itemTypeStart || index >= itemTypeEnd)
                return ScrollObjectOnScreen.NullTargetOnScreen;
            return new ScrollObjectOnScreen { objectTransform = cells[index - itemTypeStart], dataIndex = index };
        }

        /// <summary>All cells now shown, in data order.</summary>
        public List<ScrollObjectOnScreen> GetScrollObjectsOnScreen()
        {
            List<ScrollObjectOnScreen> list = new List<ScrollObjectOnScreen>();
            for (int i = 0; i < cells.Count; i++)
                list.Add(new ScrollObjectOnScreen { objectTransform = cells[i], dataIndex = itemTypeStart + i });
            return list;
        }

        protected virtual void LateUpdate()
        {
            UpdateBounds();
            if (content == null || (content.anchoredPosition == prevPosition && contentSize == prevContentSize))
                return;
            prevPosition = content.anchoredPosition;
            prevContentSize = contentSize;
            Bounds view = GetViewBounds(), bounds = GetContentBounds();
            onValueChanged.Invoke(new Vector2(Normalized(view.min.x - bounds.min.x, bounds.size.x - view.size.x),
                                              Normalized(view.min.y - bounds.min.y, bounds.size.y - view.size.y)));
        }

        /// <summary>How far the hidden part of the content is scrolled past (0 to 1); all or nothing when nothing is hidden.</summary>
        static float Normalized(float offset, float hidden)
        {
            if (Mathf.Abs(hidden) < 0.01f)
                return offset > 0 ? 1f : 0f;
            return offset / hidden;
        }

        /// <summary>Lets the subclass add and remove cells until the cells cover the viewport.</summary>
        void UpdateBounds()
        {
            if (content == null || prefabPool == null)
                return;
            // Each pass adds or removes at most one cell per edge, so totalCount + 2 passes always settle.
            for (int pass = 0; pass < totalCount + 2; pass++)
            {
                if (!UpdateItems(GetViewBounds(), GetContentBounds()))
                    break;
            }
        }

        /// <summary>The viewport in its own space: from 0 along +x and down from 0 along -y.</summary>
        Bounds GetViewBounds()
        {
            Vector2 size = ((RectTransform)transform).rect.size;
            return new Bounds(new Vector3(size.x / 2f, -size.y / 2f, 0f), new Vector3(size.x, size.y, 0f));
        }

        /// <summary>The content in viewport space: it starts at its anchoredPosition and spans the cells' sizes.</summary>
        Bounds GetContentBounds()
        {
            Vector2 view = ((RectTransform)transform).rect.size;
            Vector2 start = content.anchoredPosition;
            if (IsVerticalAxis)
                return new Bounds(new Vector3(view.x / 2f, start.y - contentSize / 2f, 0f), new Vector3(view.x, contentSize, 0f));
            return new Bounds(new Vector3(start.x + contentSize / 2f, -view.y / 2f, 0f), new Vector3(contentSize, view.y, 0f));
        }

        protected float NewItemAtStart()
        {
            if (totalCount >= 0 && itemTypeStart <= 0)
                return 0;
            itemTypeStart--;
            RectTransform cell = TakeCell(itemTypeStart);
            float size = CellSize(cell);
            cells.Insert(0, cell);
            cellSizes.Insert(0, size);
            contentSize += size;
            content.anchoredPosition += GetVector(size);
            PlaceCells();
            return size;
        }

        protected float DeleteItemAtStart()
        {
            if (cells.Count <= 1)
                return 0;
            float size = cellSizes[0];
            prefabPool.ReturnObjectToPool(cells[0].gameObject);
            cells.RemoveAt(0);
            cellSizes.RemoveAt(0);
            itemTypeStart++;
            contentSize -= size;
            content.anchoredPosition -= GetVector(size);
            PlaceCells();
            return size;
        }

        protected float NewItemAtEnd()
        {
            if (totalCount >= 0 && itemTypeEnd >= totalCount)
                return 0;
            RectTransform cell = TakeCell(itemTypeEnd);
            itemTypeEnd++;
            float size = CellSize(cell);
            cells.Add(cell);
            cellSizes.Add(size);
            contentSize += size;
            PlaceCells();
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (cells.Count <= 1)
                return 0;
            int last = cells.Count - 1;
            float size = cellSizes[last];
            prefabPool.ReturnObjectToPool(cells[last].gameObject);
            cells.RemoveAt(last);
            cellSizes.RemoveAt(last);
            itemTypeEnd--;
            contentSize -= size;
            PlaceCells();
            return size;
        }

        RectTransform TakeCell(int index)
        {
            RectTransform cell = (RectTransform)prefabPool.GetObjectFromPool(prefabPoolName).transform;
            cell.SetParent(content, false);
            if (ItemDisplayAction != null)
                ItemDisplayAction(cell, index);
            return cell;
        }

        /// <summary>The subclass's size (preferred size plus spacing), or the cell's own rect size when it has no preferred size.</summary>
        float CellSize(RectTransform cell)
        {
            float size = GetSize(cell);
            if (size <= contentSpacing)
                size = Mathf.Abs(GetDimension(cell.rect.size)) + contentSpacing;
            return size;
        }

        /// <summary>Lays the cells one after another from the content's start, in data order.</summary>
        void PlaceCells()
        {
            float offset = 0;
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].SetSiblingIndex(i);
                cells[i].anchoredPosition = IsVerticalAxis ? new Vector2(0f, -offset) : new Vector2(offset, 0f);
                offset += cellSizes[i];
            }
            Vector2 sizeDelta = content.sizeDelta;
            if (IsVerticalAxis) sizeDelta.y = contentSize; else sizeDelta.x = contentSize;
            content.sizeDelta = sizeDelta;
        }

        void ReturnAllCells()
        {
            if (prefabPool != null)
            {
                foreach (RectTransform cell in cells)
                    prefabPool.ReturnObjectToPool(cell.gameObject);
            }
            cells.Clear();
            cellSizes.Clear();
            contentSize = 0;
        }
    }
}
