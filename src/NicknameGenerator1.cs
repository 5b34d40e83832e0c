using System;
using UnityEngine;

/// <summary>
/// A nickname is one random word of the first list followed by one of the second. The lists are the
/// texts of the current language's two NickNameData rows, words separated by commas.
/// </summary>
public class NicknameGenerator1 : INicknameGenerator
{
    private readonly string[] m_FirstWords;
    private readonly string[] m_SecondWords;

    public NicknameGenerator1(string iFirstWords, string iSecondWords)
    {
        m_FirstWords = SplitWords(iFirstWords);
        m_SecondWords = SplitWords(iSecondWords);
    }

    public string Next()
    {
        return PickWord(m_FirstWords) + PickWord(m_SecondWords);
    }

    private static string[] SplitWords(string iText)
    {
        if (string.IsNullOrEmpty(iText))
        {
            return new string[0];
        }
        return iText.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    private static string PickWord(string[] iWords)
    {
        if (iWords.Length == 0)
        {
            return string.Empty;
        }
        return iWords[UnityEngine.Random.Range(0, iWords.Length)];
    }
}
