// Stand-in for the Unity engine: the UI layout components (layout groups, LayoutElement, ContentSizeFitter) and LayoutUtility.
// Layout groups hold their settings; ContentSizeFitter sizes its rect to the preferred size after each frame's LateUpdate.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only the preferred sizes: Unity's interface also has min and flexible sizes, a layout
    /// priority and the input-calculation methods.
    /// </summary>
    public interface ILayoutElement
    {
        float preferredWidth { get; }
        float preferredHeight { get; }
    }

    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect) { return GetPreferredSize(rect, 0); }
        public static float GetPreferredHeight(RectTransform rect) { return GetPreferredSize(rect, 1); }

        // A LayoutElement's own value (when not negative) wins; else the largest of the other layout elements
        // on the object. Disabled components do not count.
        static float GetPreferredSize(RectTransform rect, int axis)
        {
            if (rect == null) return 0f;
            // Unlike Unity, which returns the larger of the minimum and the preferred size, only
            // preferred sizes count here.
            float best = 0f;
            foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>())
            {
                if (e is Behaviour b && !b.isActiveAndEnabled) continue;
                float v = axis == 0 ? e.preferredWidth : e.preferredHeight;
                if (e is LayoutElement) { if (v >= 0f) return v; continue; }
                best = Mathf.Max(best, v);
            }
            return best;
        }
    }

    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        [SerializeField] float m_PreferredWidth = -1f;
        [SerializeField] float m_PreferredHeight = -1f;

        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing = Vector2.zero;
        [SerializeField] Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; } }
        public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; } }

        void LateUpdate()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null) return;
            Vector2 size = rt.sizeDelta;
            // MinSize leaves the axis unchanged here, whereas Unity sizes it to the rect's minimum
            // size.
            if (m_HorizontalFit == FitMode.PreferredSize) size.x = LayoutUtility.GetPreferredWidth(rt);
            if (m_VerticalFit == FitMode.PreferredSize) size.y = LayoutUtility.GetPreferredHeight(rt);
            rt.sizeDelta = size;
        }
    }
}
