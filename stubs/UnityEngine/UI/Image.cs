// Stand-in for the Unity engine: Image and RawImage, UI graphics holding a sprite or texture and their fill settings.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        // The sprite shown: the override when one is set, else sprite.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        // Sprite pixels per canvas unit; the stand-in's canvases use the default 100 reference pixels per unit.
        public float pixelsPerUnit
        {
            get { Sprite s = overrideSprite; return s == null ? 1f : s.pixelsPerUnit / 100f; }
        }

        public virtual float preferredWidth
        {
            get { Sprite s = overrideSprite; return s == null ? 0f : s.rect.width / pixelsPerUnit; }
        }

        public virtual float preferredHeight
        {
            get { Sprite s = overrideSprite; return s == null ? 0f : s.rect.height / pixelsPerUnit; }
        }

        // Whether a pointer at screenPoint hits the image: with no alpha hit-test threshold, every point of the rect does.
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }

        // The rect takes the sprite's size in canvas units, its anchors collapsed to one point.
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }
}
