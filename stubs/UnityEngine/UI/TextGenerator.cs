// Stand-in for the Unity engine: TextGenerator and TextGenerationSettings. No font is rasterized: sizes are a plain estimate,
// a CJK or other full-width character one em wide, any other character half an em, a line fontSize * lineSpacing high;
// rich-text tags take no room when richText is on; with Wrap, lines break at the width of generationExtents.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
    }

    public sealed class TextGenerator
    {
        static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

        // Widest line, unwrapped, in pixels.
        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float widest = 0f;
            foreach (string line in Lines(str, settings)) widest = Mathf.Max(widest, LineWidth(line, settings.fontSize));
            return widest;
        }

        // Height of the lines the text takes at the settings' width.
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            int lines = 0;
            float maxWidth = settings.horizontalOverflow == HorizontalWrapMode.Wrap ? settings.generationExtents.x : 0f;
            foreach (string line in Lines(str, settings)) lines += WrappedLineCount(line, settings.fontSize, maxWidth);
            float spacing = settings.lineSpacing == 0f ? 1f : settings.lineSpacing;
            return lines * settings.fontSize * spacing;
        }

        static IEnumerable<string> Lines(string str, TextGenerationSettings settings)
        {
            if (string.IsNullOrEmpty(str)) yield break;
            if (settings.richText) str = s_Tags.Replace(str, "");
            foreach (string line in str.Split('\n')) yield return line;
        }

        static float CharWidth(char c, int fontSize)
        {
            bool full = c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6));
            return full ? fontSize : fontSize * 0.5f;
        }

        static float LineWidth(string line, int fontSize)
        {
            float w = 0f;
            foreach (char c in line) w += CharWidth(c, fontSize);
            return w;
        }

        // An empty line still takes one line; characters move to the next line when the width is passed.
        static int WrappedLineCount(string line, int fontSize, float maxWidth)
        {
            if (maxWidth <= 0f) return 1;
            int count = 1;
            float w = 0f;
            foreach (char c in line)
            {
                float cw = CharWidth(c, fontSize);
                if (w > 0f && w + cw > maxWidth) { count++; w = 0f; }
                w += cw;
            }
            return count;
        }
    }
}
