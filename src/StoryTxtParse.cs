/*
 * Recognizes inline markup tags at a position in story text, converts between hex strings and
 * Unity colors, and fills the player name into story data. ParseSymbol tells tag shapes apart by
 * where the closing bracket falls. On a match it updates the style values passed by reference and
 * moves index past the tag. On no match it returns false and leaves index unchanged. A color tag
 * is accepted only if decoding its hex with ParseColor24/32 and re-encoding it through ColorToInt
 * gives back the same uppercase text.
 */
using UnityEngine;

public static class StoryTxtParse
{
    /// <summary>
    /// Convenience form for callers that only need to know whether a tag starts at index and how
    /// far to skip; the style values it passes in are discarded locals.
    /// </summary>
    public static bool ParseSymbol(string text, ref int index)
    {
        int sub = 1;
        bool bold = false, italic = false, underline = false, strike = false;
        return ParseSymbol(text, ref index, false, ref sub, ref bold, ref italic, ref underline, ref strike);
    }

    /// <summary>
    /// Lengths are checked step by step (3, 4, 5, 6, then 8 and 10 characters) before each bracket
    /// position is read, so no read goes past the end of text.
    /// </summary>
    public static bool ParseSymbol(string text, ref int index, bool premultiply, ref int sub, ref bool bold, ref bool italic, ref bool underline, ref bool strike)
    {
        int len = text.Length;

        if (index + 3 > len || text[index] != '[')
        {
            return false;
        }

        // Three-character tags: "[-]" is consumed with no state change, and [b], [i], [u], [s]
        // switch their flag on; any other "[x]" falls through to the longer checks.
        if (text[index + 2] == ']')
        {
            if (text[index + 1] == '-')
            {
                index += 3;
                return true;
            }
            string sub3 = text.Substring(index, 3);
            switch (sub3)
            {
                case "[b]":
                    bold = true;
                    index += 3;
                    return true;
                case "[i]":
                    italic = true;
                    index += 3;
                    return true;
                case "[u]":
                    underline = true;
                    index += 3;
                    return true;
                case "[s]":
                    strike = true;
                    index += 3;
                    return true;
            }
        }

        if (index + 4 > len)
        {
            return false;
        }

        // Any four-character bracketed token is consumed: the closing tags clear their flag, and
        // the default case swallows unknown ones such as "[ab]" with no state change.
        if (text[index + 3] == ']')
        {
            string sub4 = text.Substring(index, 4);
            switch (sub4)
            {
                case "[/b]":
                    bold = false;
                    index += 4;
                    return true;
                case "[/i]":
                    italic = false;
                    index += 4;
                    return true;
                case "[/u]":
                    underline = false;
                    index += 4;
                    return true;
                case "[/s]":
                    strike = false;
                    index += 4;
                    return true;
                default:
                    index += 4;
                    return true;
            }
        }

        if (index + 5 > len)
        {
            return false;
        }

        // [sub] sets sub to 1 and [sup] to 2; the closing forms below set it to 0.
        if (text[index + 4] == ']')
        {
            string sub5 = text.Substring(index, 5);
            switch (sub5)
            {
                case "[sub]":
                    sub = 1;
                    index += 5;
                    return true;
                case "[sup]":
                    sub = 2;
                    index += 5;
                    return true;
            }
        }

        if (index + 6 > len)
        {
            return false;
        }

        if (text[index + 5] == ']')
        {
            string sub6 = text.Substring(index, 6);
            switch (sub6)
            {
                case "[/sub]":
                case "[/sup]":
                    sub = 0;
                    index += 6;
                    return true;
                case "[/url]":
                    index += 6;
                    return true;
            }
        }

        // Opening url tag: skips to the first ']' after "[url=", so "[url=x]" advances index by 7.
        // Without a closing bracket, index moves to the end of the text. This is reached only
        // after the six-character guard.
        if (text[index + 1] == 'u' &&
            text[index + 2] == 'r' &&
            text[index + 3] == 'l' &&
            text[index + 4] == '=')
        {
            int closingBracket = text.IndexOf(']', index + 4);

            if (closingBracket != -1)
            {
                index = closingBracket + 1;
                return true;
            }
            index = text.Length;
            return true;
        }

        if (index + 8 > len)
        {
            return false;
        }

        // Six-digit color such as "[FF8800]". Lowercase digits pass because the original is
        // uppercased before comparing. A non-hex character decodes as 15 and re-encodes as 'F', so
        // the comparison fails.
        if (text[index + 7] == ']')
        {
            Color c24 = StoryTxtParse.ParseColor24(text, index + 1);

            if (StoryTxtParse.EncodeColor24(c24) != text.Substring(index + 1, 6).ToUpper())
            {
                return false;
            }

            index += 8;
            return true;
        }

        if (index + 10 > len)
        {
            return false;
        }

        // Eight-digit color with alpha, such as "[FF880080]". A red byte of 128 or more sets the
        // int's sign bit, but "X8" prints the two's-complement bits, so the text still matches.
        if (text[index + 9] == ']')
        {
            Color c32 = StoryTxtParse.ParseColor32(text, index + 1);

            if (StoryTxtParse.EncodeColor32(c32) != text.Substring(index + 1, 8).ToUpper())
            {
                return false;
            }

            index += 10;
            return true;
        }
        return false;
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static Color ParseColor24(string text, int offset)
    {
        // Each channel is two hex digits, the first shifted left by 4: "8","0" gives 8<<4 | 0 =
        // 128.
        int r = (StoryTxtParse.HexToDecimal(text[offset]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 1]);
        int g = (StoryTxtParse.HexToDecimal(text[offset + 2]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 3]);
        int b = (StoryTxtParse.HexToDecimal(text[offset + 4]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 5]);
        // Scales a byte into the 0–1 channel range: 255 times this gives about 1.0, matching the
        // 255f multiply in ColorToInt.
        float f = 0.003921569f;
        return new Color(f * r, f * g, f * b);
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static Color ParseColor32(string text, int offset)
    {
        int r = (StoryTxtParse.HexToDecimal(text[offset]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 1]);
        int g = (StoryTxtParse.HexToDecimal(text[offset + 2]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 3]);
        int b = (StoryTxtParse.HexToDecimal(text[offset + 4]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 5]);
        int a = (StoryTxtParse.HexToDecimal(text[offset + 6]) << 4) | StoryTxtParse.HexToDecimal(text[offset + 7]);
        float f = 0.003921569f;
        return new Color(f * r, f * g, f * b, f * a);
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static string EncodeColor24(Color c)
    {
        // The shift binds before &. The packed int is shifted right by 8 to drop the alpha byte,
        // and the mask keeps the low 24 bits, clearing sign bits the arithmetic shift copies in.
        int c2 = 16777215 & StoryTxtParse.ColorToInt(c) >> 8;
        return StoryTxtParse.DecimalToHex24(c2);
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static string EncodeColor32(Color c)
    {
        int c2 = StoryTxtParse.ColorToInt(c);
        return StoryTxtParse.DecimalToHex32(c2);
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static string DecimalToHex24(int num)
    {
        num &= 16777215;
        return num.ToString("X6");
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static string DecimalToHex32(int num)
    {
        return num.ToString("X8");
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static int ColorToInt(Color c)
    {
        // Packs channels as RRGGBBAA, each rounded from 0–1 to 0–255; opaque white packs to all
        // ones, which is -1 as an int.
        int retVal = 0;
        retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
        retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
        retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
        return retVal | Mathf.RoundToInt(c.a * 255f);
    }
    [System.Diagnostics.DebuggerHidden]
    [System.Diagnostics.DebuggerStepThrough]
    public static int HexToDecimal(char ch)
    {
        // Accepts digits and both letter cases; any other character falls to the default and
        // yields 15.
        switch (ch)
        {
            case '0':
                return 0;
            case '1':
                return 1;
            case '2':
                return 2;
            case '3':
                return 3;
            case '4':
                return 4;
            case '5':
                return 5;
            case '6':
                return 6;
            case '7':
                return 7;
            case '8':
                return 8;
            case '9':
                return 9;
            case 'A':
            case 'a':
                return 10;
            case 'B':
            case 'b':
                return 11;
            case 'C':
            case 'c':
                return 12;
            case 'D':
            case 'd':
                return 13;
            case 'E':
            case 'e':
                return 14;
            case 'F':
            case 'f':
                return 15;
            default:
                return 15;
        }
    }

    public static string SpecailNameFormat(this StoryData storyData)
    {
        return ReplacePlayername(storyData.specailName);
    }
    public static string TextFormat(this StoryData storyData)
    {
        return ReplacePlayername(storyData.text);
    }
    /// <summary>
    /// Replaces every "${playername}" with the current name from PlayerModule; text without the
    /// placeholder is returned unchanged.
    /// </summary>
    private static string ReplacePlayername(string replaceText)
    {
        return replaceText.Replace("${playername}", Singleton<PlayerModule>.Ins.Name);
    }
}
